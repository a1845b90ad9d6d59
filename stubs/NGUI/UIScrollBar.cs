// Stands in for NGUI's UIScrollBar: a progress bar used as a scroll bar, its value the scroll position.
using UnityEngine;

public class UIScrollBar : UIProgressBar
{
}
