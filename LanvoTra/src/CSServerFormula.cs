/*
 * Computes a compete return for an index from 1 to 10 as 600 × index², along with the running
 * total of those returns from index 1 up to the given index.
 */
using UnityEngine;

public class CSServerFormula : TSingleton<CSServerFormula>
{
	protected override void Awake()
	{
		if (FindObjectsOfType<CSServerFormula>().Length > 1)
		{
			Destroy (gameObject);
		}
		else
		{
			DontDestroyOnLoad (gameObject);
		}
	}

    /// <summary>
    /// GetCompeteReturn
    /// </summary>
    public long GetCompeteReturn(float Level, long Index)
    {
        long lValue = 0L;

        // Any index outside 1 to 10 yields 0.
        if (Index <= 0 || 10 < Index)
            return lValue;

        long lIndex = Index;
        switch (lIndex)
        {
            case 1: lValue = (long)(100.0f); break;
            case 2: lValue = (long)(400.0f); break;
            case 3: lValue = (long)(900.0f); break;
            case 4: lValue = (long)(1600.0f); break;
            case 5: lValue = (long)(2500.0f); break;
            case 6: lValue = (long)(3600.0f); break;
            case 7: lValue = (long)(4900.0f); break;
            case 8: lValue = (long)(6400.0f); break;
            case 9: lValue = (long)(8100.0f); break;
            case 10: lValue = (long)(10000.0f); break;
        }

        // For example, index 3 gives 900 × 6 = 5400.
        return lValue * 6;
    }

    /// <summary>
    /// GetCompeteReturnSum
    /// </summary>
    public long GetCompeteReturnSum(float Level, long Index)
    {
        long lValue = 0L;

        if (Index <= 0 || 10 < Index)
            return lValue;

        // Adds each step's return. For example, index 2 gives 600 + 2400 = 3000.
        for (int i = 1; i <= Index; ++i)
        {
            lValue += GetCompeteReturn(Level, i);
        }

        return lValue;
    }
}
