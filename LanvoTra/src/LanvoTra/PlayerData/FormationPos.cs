/*
 * Reads a formation's commander IDs from position slots. GetEnum_Fin_Pos_Cmd(i) maps slot index i
 * to the variable ID that holds that slot's commander, and values above 0 mark an occupied slot.
 * Most methods scan slots 0 to 8; IsHavingAllCommander scans 0 to 11.
 */
using System;
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
    public class FormationPos : InventoryBase
    {
		public override void Update(long var, long Val, out bool IsNew)
		{
			base.Update(var, Val, out IsNew);
		}
		
		public override void UpdateDataPair(List<VarDataPair> DataList)
		{
			base.UpdateDataPair(DataList);
		}

		public long GetFirstCMDID()
		{
			long cmdID = 0;
            for (int i = 0; i < 9; i++)
			{
				cmdID = GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
				if (cmdID > 0)
				{
					return cmdID;
				}
			}
				
			// Reached only with no occupied slot, so this returns slot 8's value, which is 0 or
			// below.
			return cmdID;
		}
		
		public long GetRandomCMDID()
		{
			long cmdID = 0;
            for (int i = 0; i < 9; i++)
			{
				cmdID = GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
				if (cmdID > 0)
				{
					// Each occupied slot wins on a 50% roll in scan order: the first has 50%, the
					// second 25%, and so on. If every roll fails, slot 8's value is returned,
					// whether or not slot 8 is occupied.
					if (UnityEngine.Random.Range(0, 100) < 50)
					{
						return cmdID;
					}
				}
			}
				
			return cmdID;
		}

		public int GetIndexCMD (long commanderID)
		{
			int result = -1;
            for (int i = 0; i < 9; i++)
			{
                long cmdID = GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
				// There is no occupancy check here, so a commanderID of 0 matches the first empty
				// slot; -1 means not found.
				if (cmdID == commanderID)
				{
					result = i;
					break;
				}
			}

			return result;
		}

        public bool IsHavingCommander(long CommanderID)
        {
		    long cmdID = 0;
            for (int i = 0; i < 9; i++)
		    {
			    cmdID = GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
			    if (cmdID > 0 && (cmdID == CommanderID))
			    {
				    return true;
			    }
		    }

            return false;
        }
		
		public bool IsHavingAllCommander(long CommanderID)
		{
			// Scans twelve slots, unlike the nine scanned by the other lookups.
			for (int i = 0; i < 12; i++)
			{
				long cmdID = GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
				if (cmdID > 0 && (cmdID == CommanderID))
				{
					return true;
				}
			}
			
			return false;
		} 
	}
}
