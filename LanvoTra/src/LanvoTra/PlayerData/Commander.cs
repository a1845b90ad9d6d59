/*
 * Holds one commander's values in InventoryBase, plus a private list of equipped ItemComponent
 * objects, and answers queries over both. AddNewItem adds equipped items and dedupes them on item
 * TID; DeleteItem removes them, matching on item UID. Lookups scan the list in insertion order and
 * return the first match. Mastery and provide figures combine the stored mastery level, reinforce
 * (talents) level and talent points with the CMDProvide, CMDMastery and CommanderTID CSV tables
 * through CSVDataParser.Instance. Column names are built by appending a level number to a fixed
 * prefix.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
    public class Commander : InventoryBase
    {
		/// <summary>
		/// Within this class items enter only through AddNewItem and leave only through DeleteItem.
		/// Insertion order decides which entry a lookup returns first.
		/// </summary>
		private List<ItemComponent> m_EquipedItemList = new List<ItemComponent>();

		public override void Update(long var, long Val, out bool IsNew)
		{
		    base.Update(var, Val, out IsNew);
		}

		public bool IsUsable()
		{
			long lUseState = 0;
			GetData((long)COMMAND_ID.COMMAND_ID_CMD_USES, out lUseState);
			// Only the COMY state counts as usable; GetUseState returns the raw value for other
			// checks.
			if(lUseState == (long)CommanderUsesState.COMY)
			{
				return true;
			}
			
			return false;
		}
		
		public long GetUseState()
		{
			long lUseState = 0;
			GetData((long)COMMAND_ID.COMMAND_ID_CMD_USES, out lUseState);
			return lUseState;
		}

		
		public bool IsHavingTroopPassiveSkill(long skillID)
		{
			long havngSkillMasterID = 0;
			GetData((long)COMMAND_ID.COMMAND_ID_CMD_PRV_MTRP_SKILL_INFO, out havngSkillMasterID);
			
			// A single skill ID is stored, so this matches only that one troop passive skill.
			if(havngSkillMasterID == skillID)
			{
				return true;
			}
			
			return false;
		}

		public long GetCMD_UID()
		{
			long lValue = 0;
			GetData((long)COMMAND_ID.COMMAND_ID_CMD_UID, out lValue);
			return lValue;
		}
		
		public long GetCMD_TID()
		{
			long lValue = 0;
			GetData((long)COMMAND_ID.COMMAND_ID_CMD_TID, out lValue);
			return lValue;
		}
		
		public ItemComponent GetItemByType(long a_ItemType)
		{
			long eSlotType =  0;
			for (int i = 0, icnt = m_EquipedItemList.Count; i < icnt; i++)
			{
				// The type is looked up in the Item table by each item's TID, one CSV read per
				// equipped item per call. GetItemBySlot instead reads the item's own ITEM_SLOT
				// variable.
				eSlotType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", m_EquipedItemList[i].GetItemTID());
				
				if(eSlotType == a_ItemType)
				{
					return m_EquipedItemList[i];
				}
			}
			return null;
		}
		
		public ItemComponent GetItemBySlot(long a_ItemSlot)
		{
			for (int i = 0, icnt = m_EquipedItemList.Count; i < icnt; i++)
			{
				long eSlotType = m_EquipedItemList[i].GetVarValue((long)COMMAND_ID.COMMAND_ID_ITEM_SLOT);
				if(a_ItemSlot == eSlotType)
				{
					return m_EquipedItemList[i];
				}
			}
			return null;
		}
		
		/// <summary>
		/// Gives the same answer as GetItemByType(a_ItemType) != null.
		/// </summary>
		public bool IsSameTypeEquipItem(long a_ItemType)
		{
			long eSlotType = 0;
			for (int i = 0, icnt = m_EquipedItemList.Count; i < icnt; i++)
			{
				eSlotType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", m_EquipedItemList[i].GetItemTID());
				
				if(eSlotType == a_ItemType)
				{
					return true;
				}
			}
			return false;
		}
		
		public bool IsAlreadyEquipInSlot(long a_ItemSlot)
		{
			for (int i = 0, icnt = m_EquipedItemList.Count; i < icnt; i++)
			{
				long eSlotType = m_EquipedItemList[i].GetVarValue((long)COMMAND_ID.COMMAND_ID_ITEM_SLOT);
				if(a_ItemSlot == eSlotType)
				{
					return true;
				}
			}
			return false;
		}
		
		public long GetCmdFormID()
		{
			long CmdTID = GetCMD_TID();
			
			long formID = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_FORM_ID", CmdTID);
			
			return formID;
		}

		public override void UpdateDataPair(List<VarDataPair> DataList)
	    {
			base.UpdateDataPair(DataList);
	    }

		public ItemComponent GetItem(long ItemID)
		{
			for (int i = 0, icnt = m_EquipedItemList.Count; i < icnt; i++)
			{
				long itemID = 0;
				// Matches on ITEM_TID, so with two equipped items of one TID the earlier one is
				// returned.
				m_EquipedItemList[i].GetData((long)COMMAND_ID.COMMAND_ID_ITEM_TID, out itemID);
				if (itemID == ItemID)
				{
					return m_EquipedItemList[i];
				}
			}
			
			return null;
		}

		public ItemComponent GetItemByUID(long ItemUID)
		{
			for (int i = 0, icnt = m_EquipedItemList.Count; i < icnt; i++)
			{
				long itemUID = 0;
				m_EquipedItemList[i].GetData((long)COMMAND_ID.COMMAND_ID_ITEM_UID, out itemUID);
				if (itemUID == ItemUID)
				{
					return m_EquipedItemList[i];
				}
			}
			
			return null;
		}

		/// <summary>
		/// itemEID is compared with ITEM_UID. Only the first match is removed.
		/// </summary>
		public bool DeleteItem(long itemEID)
		{
			for (int i = 0, icnt = m_EquipedItemList.Count; i < icnt; i++)
			{
				long itemESN = 0;
				m_EquipedItemList[i].GetData((long)COMMAND_ID.COMMAND_ID_ITEM_UID, out itemESN);

				if (itemESN == itemEID)
				{
					m_EquipedItemList.RemoveAt(i);
					// Returning right after RemoveAt keeps the loop from running on with the
					// cached count past the shortened list.
					return true;
				}
			}
			return false;
		}

		public bool IsEquipedItem()
		{
		    // True whenever the list holds any entry, whatever that entry contains.
		    if (GetEquipedItemCount() > 0)
		    {
			    return true;
		    }
		    return false;
		}

		public long GetEquipedItemCount()
		{
			return m_EquipedItemList.Count;
		}

		public ItemComponent AddNewItem(long ItemID, out bool IsNew)
		{
			// An item with the same TID is returned as is, with IsNew false, so one TID never
			// appears twice through this path.
			ItemComponent item = GetItem(ItemID);
			if (item != null)
			{
				IsNew = false;
				return item;
			}
			
			ItemComponent newItem = new ItemComponent();

			// The item joins the list before its TID is set, so the Update below writes into the
			// listed instance.
			m_EquipedItemList.Add(newItem);
			
			newItem.Update((long)COMMAND_ID.COMMAND_ID_ITEM_TID, ItemID, out IsNew);
			// Set after Update, so a new item always reports true, whatever Update put in IsNew.
			IsNew = true;
			return newItem;
		}
		
		public List<long> GetAllEquipedItemTIDList()
		{
			List<long> itemTIDList = new List<long>();

			for (int i = 0, icnt = m_EquipedItemList.Count; i < icnt; i++)
			{
				long itemTID = 0;
				m_EquipedItemList[i].GetData((long)COMMAND_ID.COMMAND_ID_ITEM_TID, out itemTID);
				
				// Entries with a TID of 0 or below are left out, so this list can be shorter than
				// GetEquipedItemCount.
				if (itemTID > 0)
				{
					itemTIDList.Add(itemTID);
				}
			}
			
			return itemTIDList;
		}
		
		public List<long> GetAllEquipedItemUIDList()
		{
			List<long> itemUIDList = new List<long>();

			for (int i = 0, icnt = m_EquipedItemList.Count; i < icnt; i++)
			{
				// Null entries are skipped, but UIDs are added unfiltered, including 0.
				if (m_EquipedItemList[i] != null)
				{
					itemUIDList.Add(m_EquipedItemList[i].GetItemUID());
				}
			}
			
			return itemUIDList;
		}

		public bool IsPackingCommander()
		{
			long CommanderPackingState = 0;
			GetData((long)COMMAND_ID.COMMAND_ID_CMD_PACKING, out CommanderPackingState);
			// Any positive packing value counts as packed.
			if (CommanderPackingState > 0)
			{
				return true;
			}
			
			return false;
		}

		public long GetMyMasterPoint()
		{
			long PackingMasteryLevel;
			GetData((long)COMMAND_ID.COMMAND_ID_CMD_PRV_MASTER, out PackingMasteryLevel);
			
			long ReinforceLevel;
			GetData((long)COMMAND_ID.COMMAND_ID_CMD_TALENTS, out ReinforceLevel);
			
			// Example: mastery level 3 and reinforce level 4 read column CMDPRV_REQ_3 at row 5,
			// the next level's requirement.
			string CurFieldName = "CMDPRV_REQ_" + PackingMasteryLevel.ToString();
			long masterPoint = CSVDataParser.Instance.GetCSVIntData("CMDProvide", CurFieldName, ReinforceLevel + 1);
			return masterPoint;
		}

		public long GetPlusMyMasterPointByAwaken()
		{
			long cmdTID = 0;
			GetData((long)COMMAND_ID.COMMAND_ID_CMD_TID, out cmdTID);
		
			long current_number_of = 0;
			GetData((long)COMMAND_ID.COMMAND_ID_CMD_NUMBER_OF, out current_number_of);
			
			// Example: grade 2 with 10 in CMDPRV_REQ_2 row 1 and a count of 3 returns 30; a count
			// of 0 or below returns 0.
			if(current_number_of > 0)
			{
				long grade = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_MIN_GRADE", cmdTID);
				string fn = "CMDPRV_REQ_" + grade.ToString();
				long broughtMemLv = CSVDataParser.Instance.GetCSVIntData("CMDProvide", fn, 1);
				return (broughtMemLv * current_number_of);
			}
			return 0;
		}

		public long GetMyProvidePrice()
		{
			long PackingMasteryLevel;
			GetData((long)COMMAND_ID.COMMAND_ID_CMD_PRV_MASTER, out PackingMasteryLevel);
			
			long ReinforceLevel;
			GetData((long)COMMAND_ID.COMMAND_ID_CMD_TALENTS, out ReinforceLevel);
			
			// Same lookup as GetMyMasterPoint, from the CMDPRV_REQ_RES_ columns.
			string CurFieldName = "CMDPRV_REQ_RES_" + PackingMasteryLevel.ToString();
			long price = CSVDataParser.Instance.GetCSVIntData("CMDProvide", CurFieldName,
			                                                        ReinforceLevel + 1);
			return price;
		}
		
		// 현재 마스터리추가 포인트를 더 했을경우, 결과 마스터리를 가져옴.
		public void GetExpectPlusMasteryPoint(long plusPoint , out long resultMastery  , out long resultReinforceLv)
		{
			long PackingMasteryLevel;
			GetData((long)COMMAND_ID.COMMAND_ID_CMD_PRV_MASTER, out PackingMasteryLevel);
			
			long ReinforceLevel;
			GetData((long)COMMAND_ID.COMMAND_ID_CMD_TALENTS, out ReinforceLevel);
			
			long currentPoint;
			GetData((long)COMMAND_ID.COMMAND_ID_CMD_TALENT_POINTS, out currentPoint);
			
			// The pool to spend is the added points plus the commander's stored talent points.
			plusPoint += currentPoint;
			
			long newCMD_BaseReinforceLV = ReinforceLevel;
			string CurFieldName = "CMDMSTR_REQ_" + PackingMasteryLevel.ToString();
			
			int maxReinforceLevel = (int)CSPlayer.Instance.GetMaxReinforceLevel();
			
			// Each level from the next one up to the max costs a value from CMDMastery, column
			// CMDMSTR_REQ_<mastery>, row i. An affordable level is taken and its cost spent; the
			// first unaffordable one stops the walk. Example: level 2, stored 30, plus 50 gives a
			// pool of 80. Level 3 costs 40, so the level becomes 3 and 40 is left. Level 4 costs
			// 60, so the walk stops with result (40, 3). At or above the max, the loop never runs
			// and resultMastery is the stored points alone, without plusPoint.
			for (long i = ReinforceLevel + 1; i <= maxReinforceLevel; i++)
			{
				long nextPackingPoint = CSVDataParser.Instance.GetCSVIntData("CMDMastery", CurFieldName, i);
				if (nextPackingPoint <= plusPoint)
				{
					newCMD_BaseReinforceLV = i;
					plusPoint -= nextPackingPoint;
					currentPoint = plusPoint;
					
				}
				else
				{
					currentPoint = plusPoint;
					break;
				}
			}
			
			resultMastery = currentPoint;
			resultReinforceLv = newCMD_BaseReinforceLV;
		}
		
		/// <summary>
		/// The STR, INT and WIL wrappers differ only in the CMDMastery column they pass.
		/// </summary>
		public long GetPlusSTR_Reinforce(long expectedEnchantLv)
		{	
			return GetPlusReinforce_Sub(expectedEnchantLv, "CMDMSTR_STR");
		}
		
		public long GetPlusINT_Reinforce(long expectedEnchantLv)
		{	
			return GetPlusReinforce_Sub(expectedEnchantLv, "CMDMSTR_INT");
		}
		
		public long GetPlusWIL_Reinforce(long expectedEnchantLv)
		{	
			return GetPlusReinforce_Sub(expectedEnchantLv, "CMDMSTR_WIL");
		}
		
		public long GetPlusReinforce_Sub(long expectedEnchantLv, string FieldName)
		{
			long commandTID = GetCMD_TID();
			
			long resultValue = 0;
			long managementID = CSCMDBasicInfo.Instance.GetCMDManagementID(commandTID);
			
			long ReinforceLevel;
			GetData((long)COMMAND_ID.COMMAND_ID_CMD_TALENTS, out ReinforceLevel);
			// Result is the CMDMastery base value at the commander's TID row times the stored
			// reinforce level, e.g. 5 × 3 = 15. It is 0 when the level is 0 or below.
			if (ReinforceLevel > 0)
			{	
				long baseReinforceValue = CSVDataParser.Instance.GetCSVIntData("CMDMastery", FieldName, commandTID);
				resultValue = baseReinforceValue * ReinforceLevel;
			}
			
			return resultValue;
		}
		
    }
}
