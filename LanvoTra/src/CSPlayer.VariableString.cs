/*
 * Adds to the partial CSPlayer class an OnVariableString handler whose empty body takes no action
 * when called.
 */
using UnityEngine;

public partial class CSPlayer
{
	public void OnVariableString(int varType, int length, LanvoTra.VarOwnerType type, long OwnerID, params byte[] buf)
	{
	}
}
