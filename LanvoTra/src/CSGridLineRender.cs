/*
 * Builds a red line grid on the ground plane once at startup by cloning LineObject. It makes 61
 * lines running along z and 61 running along x, each 180 units long and 3 units apart, with the
 * grid starting at z = 25. All the lines are parented under a new RootBottomGrid object so
 * ActiveGrid can show or hide them together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSGridLineRender : MonoBehaviour
{
	/// <summary>
	/// 마스터
	/// </summary>
	public GameObject LineObject;

	private LineRenderer m_LineRender;

	/// <summary>
	/// m_RootBottomGrid
	/// </summary>
	private GameObject m_RootBottomGrid;

	/// <summary>
	/// Runs as a coroutine but finishes in its first frame. If LineObject is unset it exits before
	/// the root exists, so later ActiveGrid calls do nothing.
	/// </summary>
	private IEnumerator Start()
	{
		// 널체크
		if (LineObject == null)
		{
			yield break;
		}

		Init_GridRoot();

		Create_Grid();
	}

	/// <summary>
	/// Init_GridRoot
	/// </summary>
	private void Init_GridRoot()
	{
		if (m_RootBottomGrid == null)
		{
			m_RootBottomGrid = new GameObject("RootBottomGrid");
			m_RootBottomGrid.transform.Translate(Vector3.zero);
		}
	}

	/// <summary>
	/// Create_Grid
	/// </summary>
	private void Create_Grid()
	{
		// 널체크
		if (LineObject == null)
		{
			return;
		}

		m_LineRender = LineObject.GetComponent<LineRenderer>();

		// Parameter1 is the line spacing, Parameter2 the z offset of the grid and Parameter3 the
		// line length. For example, i = 60 puts the last z-running line at x = 3 × 60 = 180, from
		// z = 25 to 205.
		float l_Parameter1 = 3.0f;
		float l_Parameter2 = 25.0f;
		float l_Parameter3 = 180.0f;
		float l_Width = 0.5f;
		Color l_Start = Color.red;
		GameObject l_New = null;

		for (int i = 0; i <= 60; i++)
		{
			l_New = (GameObject)Instantiate(LineObject);
			m_LineRender = l_New.GetComponent<LineRenderer>();
			// Index 0 gives the edge line at x = 0; the other indices give lines at x = 3, 6, …
			// 180.
			if (i > 0)
			{
				m_LineRender.SetPosition(0, new Vector3(l_Parameter1 * i, 0, 0 + l_Parameter2));
				m_LineRender.SetPosition(1, new Vector3(l_Parameter1 * i, 0, l_Parameter3 + l_Parameter2));
				m_LineRender.SetWidth(l_Width, l_Width);
				m_LineRender.SetColors(l_Start, l_Start);
			}
			else
			{
				m_LineRender.SetPosition(0, new Vector3(0, 0, 0 + l_Parameter2));
				m_LineRender.SetPosition(1, new Vector3(0, 0, l_Parameter3 + l_Parameter2));
				m_LineRender.SetWidth(l_Width, l_Width);
				m_LineRender.SetColors(l_Start, l_Start);
			}
			// Parenting every clone under the root lets one SetActive call on the root toggle the
			// whole grid.
			l_New.transform.parent = m_RootBottomGrid.transform;
		}

		for (int i = 0; i <= 60; i++)
		{
			l_New = (GameObject)Instantiate(LineObject);
			m_LineRender = l_New.GetComponent<LineRenderer>();
			if (i > 0)
			{
				m_LineRender.SetPosition(0, new Vector3(0, 0, l_Parameter1 * i + l_Parameter2));
				m_LineRender.SetPosition(1, new Vector3(l_Parameter3, 0, l_Parameter1 * i + l_Parameter2));
				m_LineRender.SetWidth(l_Width, l_Width);
				m_LineRender.SetColors(l_Start, l_Start);
			}
			else
			{
				m_LineRender.SetPosition(0, new Vector3(0, 0, 0 + l_Parameter2));
				m_LineRender.SetPosition(1, new Vector3(l_Parameter3, 0, 0 + l_Parameter2));
				m_LineRender.SetWidth(l_Width, l_Width);
				m_LineRender.SetColors(l_Start, l_Start);
			}
			l_New.transform.parent = m_RootBottomGrid.transform;
		}
	}

	/// <summary>
	/// 그리드 출력
	/// </summary>
	public void ActiveGrid(bool a_IsActive)
	{
		// The root is null when Start exited early. Checking activeSelf first skips the call when
		// the state already matches.
		if (m_RootBottomGrid != null && m_RootBottomGrid.activeSelf != a_IsActive)
		{
			m_RootBottomGrid.SetActive(a_IsActive);
		}
	}
}
