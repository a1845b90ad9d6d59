/*
 * Tracks a 3 by 3 battle grid in which each cell is BLUE (initial), RED (occupied by a commander
 * id) or YELLOW (marked). Positions are turned into grid indices by CSBattleData.GetMapIndex
 * before cells are read or changed. The static helpers map a position number to a row and a
 * column.
 */
using UnityEngine;

public class CSBattleMap
{
	/// <summary>
	/// In IsEmpty2, only RED counts as occupied, so a YELLOW cell is still treated as empty.
	/// </summary>
	private enum CELLTYPE			{ BLUE			= 0, RED			= 1, YELLOW			= 2};

	public static readonly int	MAX_CELL_W	= 3;
	public static readonly int	MAX_CELL_H	= 3;

	private struct CellInfo
	{
		public CELLTYPE type;
		public long		CMDID;
	}

	private CellInfo[,] m_CellData = new CellInfo[MAX_CELL_W, MAX_CELL_H];
	
	public CSBattleMap()
	{}
	
	public void Init()
	{
		for(int i = 0; i < MAX_CELL_W; i++)
		{
			for(int j = 0; j < MAX_CELL_H; j++)
			{
				m_CellData[i, j].type		= CELLTYPE.BLUE;
				m_CellData[i, j].CMDID		= 0;
			}
		}
	}
	
	private bool IsValidIndex(long xIndex, long yIndex)
	{
		
		if(xIndex >= MAX_CELL_W || yIndex >= MAX_CELL_H)
			return false;
		
		if(xIndex < 0 || yIndex < 0)
			return false;
		
		return true;
	}
	
	public bool IsEmptyPosition(long position)
	{
		int xIndex, yIndex;
		CSBattleData.GetMapIndex((int)position, out xIndex, out yIndex);
		return IsEmpty2(xIndex, yIndex);
	}
	
	/// <summary>
	/// Returns false for indices outside the grid as well as for RED cells.
	/// </summary>
	public bool IsEmpty2(long xIndex, long yIndex)
	{
		if(!IsValidIndex(xIndex, yIndex))
			return false;
		
		if(m_CellData[xIndex, yIndex].type == CELLTYPE.RED)
			return false;
		
		return true;
	}


//-----------------------------------------------------------------------------
	public bool SetMapInfoInit(int position)
	{
		int xIndex, yIndex;
		CSBattleData.GetMapIndex(position, out xIndex, out yIndex);

		return SetMapInfoInit(xIndex, yIndex);
	}

	public bool SetMapInfoInit(int xIndex, int yIndex)
	{
		if(!IsValidIndex(xIndex, yIndex))
			return false;
		
		m_CellData[xIndex, yIndex].type			= CELLTYPE.BLUE;
		m_CellData[xIndex, yIndex].CMDID		= 0;
		
		return true;
	}

	public static long GetRowNumber(long position)
	{
		// Positions 1 to 3 give row 1, 4 to 6 give row 2, and anything higher gives row 3.
		// Position 5 is row 2.
		if(position <= 3)
			return 1;
		else if(position <= 6)
			return 2;
		else
			return 3;
	}

	public static long GetColumnNumber(long position)
	{
		// The column runs from right to left: position 4 (remainder 1) gives 3, position 5 gives
		// 2, and position 6 (remainder 0) gives 1.
		if(position %3 == 1)
			return 3;
		else if(position %3 == 2)
			return 2;
		else
			return 1;
	}

	/// <summary>
	/// Occupies a cell if it is in range and not RED, so YELLOW cells can be taken. It returns
	/// false otherwise.
	/// </summary>
	public bool SetMapInfoRed(long xIndex, long yIndex, long CMDID)
	{
		if(IsEmpty2(xIndex, yIndex))
		{
			m_CellData[xIndex, yIndex].type		= CELLTYPE.RED;
			m_CellData[xIndex, yIndex].CMDID	= CMDID;
			
			return true;
		}
		return false;
	}
	
	public void SetMapInfoYellow(long xIndex, long yIndex)
	{
		if(IsEmpty2(xIndex, yIndex))
		{
			m_CellData[xIndex, yIndex].type		= CELLTYPE.YELLOW;
		}
	}

	private bool SetMapInfoRed(int position, long CMDID)
	{
		if(CSUtils.IsDebug())
			Debug.LogError("SetMapInfoRed  ." + position.ToString() + " CMDID  " + CMDID.ToString());

			int xIndex, yIndex;
			CSBattleData.GetMapIndex(position, out xIndex, out yIndex);
		
		// Unlike the public overload, this one takes only a BLUE cell, so YELLOW cells are
		// refused.
		if(m_CellData[xIndex, yIndex].type == CELLTYPE.BLUE)
		{
			m_CellData[xIndex, yIndex].type		= CELLTYPE.RED;
			m_CellData[xIndex, yIndex].CMDID	= CMDID;
			
			return true;
		}
		
		return false;
	}

	
	public long GetMapCMDID(int row, int column)
	{
		// Non-RED cells return 0, and in debug builds their type is logged.
		if(m_CellData[row, column].type == CELLTYPE.RED)
		{
			return m_CellData[row, column].CMDID;
		}
		else
		{
			if(CSUtils.IsDebug())
				Debug.Log("GetMapCMDID  ." + m_CellData[row, column].type);
		}

		return 0;
	}
	
	public static long GetColumnLineNumber(long position)
	{
		if(position %3 == 1)
			return 3;
		else if(position %3 == 2)
			return 2;
		else
			return 1;
	}


	public bool IsBlueCell(long i, long j)
	{
		// Returns false when an index is at or above the grid size.
		if(i >= MAX_CELL_W || j >= MAX_CELL_H)
			return false;

		if(m_CellData[i,j].type == CELLTYPE.BLUE)
			return true;
		else
			return false;
	}
}
