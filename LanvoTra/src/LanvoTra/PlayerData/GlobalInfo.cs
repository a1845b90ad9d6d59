/*
 * Holds global game variables keyed by numeric IDs as a lazily created singleton. When the server
 * pushes changed variables, it passes them to the base inventory and then refreshes matching child
 * widgets in any open UI manager. Its getters read single variables and turn them into display
 * strings, a season map name or simple flags.
 */
using UnityEngine;
using System;
using LanvoTra;
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	// 전역 정보
	public class GlobalInfo : InventoryBase
	{
		/// <summary>
		/// Created on the first read of Instance and then shared by every caller.
		/// </summary>
		private static GlobalInfo instance = null;

		public GlobalInfo() {
		}

		public static GlobalInfo Instance {
			get {
				if( instance == null ) {
					instance = new GlobalInfo();
				}
				return instance;
			}
		}

		/// <summary>
		/// Adds nothing to the base behaviour and passes the IsNew result straight through.
		/// </summary>
		public override void Update(long var, long Val, out bool IsNew) {
			base.Update (var, Val, out IsNew);
		}

		public void Init()
		{}

		// 변경이 발생한 것만 리스트에 담겨서 온다.
		public override void UpdateDataPair(List<VarDataPair> DataList) {
			long FIN_GLOVAR_FLAGWAR_PRE_BEGINTIME ;
			GetData(12210L, out FIN_GLOVAR_FLAGWAR_PRE_BEGINTIME);

			long FIN_GLOVAR_GUILDRAID_STARTTIME ; 
			GetData(12218L, out FIN_GLOVAR_GUILDRAID_STARTTIME);

			// The base update runs before any UI message is sent.
			base.UpdateDataPair (DataList);
			
			// Until DB data is downloaded, only the base call above takes effect and no widget is
			// refreshed.
			if( CSPlayer.Instance.IsDBDataDownLoaded ) { 				

				for(int i=0;i < DataList.Count;i++)
				{
					if (DataList[i] is VarDataPair) {
						VarDataPair pair = DataList[i];

						if( pair.Var == 12010L ) {
							// Each message is sent only when its UI manager exists, so screens
							// that are not open are skipped.
							if( UIPrefabManager.Instance.IsUIManger("g2_3") ) { 
								UIPrefabManager.Instance.SendMsg("uimainroot", "g2_3", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_3_3_11_WorldBtn" );
							}
						}
						// 자유전혹기간
						else if( pair.Var == 12011L ) {
							if( UIPrefabManager.Instance.IsUIManger("g2_1") ) {	
								UIPrefabManager.Instance.SendMsg("uimainroot", "g2_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_1_2_0_FreeWarBtn" );
							}
						}
						// 공유 서버
						else if( pair.Var == 12204L ) {
							if( UIPrefabManager.Instance.IsUIManger("g2_1") ) {
								UIPrefabManager.Instance.SendMsg("uimainroot", "g2_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_1_2_1_ShareServerBtn" );
							}
						}
						// 시즌 업데이트
						else if( pair.Var == 12002L ) {
							if( UIPrefabManager.Instance.IsUIManger("g2_1") ) {
								UIPrefabManager.Instance.SendMsg("uimainroot", "g2_1", UIMessage.UI_UPDATE_IN_CHILDRENS, 0, 0, "g2_1_1_6_SeasonInfo" );
							}
						}

					}
				}
			}		
		}
       

        public string GetFIN_GLOVAR_COMPE_ENDTIME() {
			long value = 0;
			this.GetData(12207L, out value);

            if (CSUtils.IsDebug())
            {
                Debug.Log("FIN_GLOVAR_COMPE_ENDTIME = " + value);
            }
			// With "MM / dd , HH:mm", 7 March at 14:05 becomes "03 / 07 , 14:05". The "/" is
			// replaced by the current culture's date separator.
			DateTime converttime = CSUtils.GetConvertedDateTimeFromLong(value);
            return String.Format("{0:MM / dd , HH:mm}", converttime);
		}
		
		// 진영전
		public string GetFIN_GLOVAR_FLAGWAR_ENDTIME() {
			long value = 0;
			this.GetData(12208L, out value);

            if (CSUtils.IsDebug())
            {
                Debug.Log("FIN_GLOVAR_FLAGWAR_ENDTIME = " + value);
            }
			DateTime converttime = CSUtils.GetConvertedDateTimeFromLong(value);
            return String.Format("{0:MM / dd , HH:mm}", converttime);
		}
		
		// 길드 레이드
		public string GetFIN_GLOVAR_GUILDRAID_ENDTIME() {
			long value = 0;
			this.GetData(12219L, out value);
			
			DateTime converttime = CSUtils.GetConvertedDateTimeFromLong(value);
            return String.Format("{0:MM / dd , HH:mm}", converttime);
		}
		
		// PK 
		public string GetFIN_GLOVAR_PK_ENDTIMEE() {
			long value = 0;
			this.GetData(12220L, out value);
			
			DateTime converttime = CSUtils.GetConvertedDateTimeFromLong(value);
            return String.Format("{0:MM / dd , HH:mm}", converttime);
		}

		/// <summary>
		/// Only the ten IDs from Construct_TimeLine_UNIQUEID to that value plus 9, inclusive, read
		/// variable 12205. Any other ID returns 0.
		/// </summary>
		public long GetMaxCoolTime(long TimeID) {
			long MaxTime = 0;
			
			if( TimeID >= GlobalVar.Construct_TimeLine_UNIQUEID && TimeID <= (GlobalVar.Construct_TimeLine_UNIQUEID + 9L) ) {
				this.GetData(12205L, out MaxTime);
			}
			
			return MaxTime;
		}

		/// <summary>
		/// Gives a 0 or 1 flag rather than a count. For example, LastTurn 5 against a current turn
		/// of 8 returns 1, not 3.
		/// </summary>
		public long GetPassedDay(long LastTurn) {
			long currentturn = 0;
			this.GetData(12006L, out currentturn);

			if( LastTurn < currentturn ) {
				return 1;
			}
			return 0;
		}

		// 현재 태초가 진행중인가?
		public bool IsPresentIng() {
			long value;
			this.GetData(12210L, out value);

			// Zero and negative values both count as not in progress.
			if( value <= 0 ) {
				return false;
			}
			return true;
		}

		// 시즌
		public long GetSeason() {
			return this.GetVarValue(12002L);
		}

		public string GetSeasonMapName() {
			string seasonmapName = string.Empty;

			long Season = this.GetSeason();
			// Seasons 0 and 1 share LobbyMap01. Any season outside 0 to 4 returns an empty string.
			switch( Season ) {
				case 0:		seasonmapName = "LobbyMap01";		break;
				case 1:		seasonmapName = "LobbyMap01";		break;
				case 2:		seasonmapName = "LobbyMap02";		break;
				case 3:		seasonmapName = "LobbyMap03";		break;
				case 4:		seasonmapName = "LobbyMap04";		break;
			}

			return seasonmapName;
		}
	} 
}
