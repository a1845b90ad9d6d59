using System.Collections.Generic;
using LanvoTra.PlayerData;

namespace LanvoTra.PlayerData
{
    // brief : 미션의 정보를 담고 있는 구조체
    public class SMission : InventoryBase
    {
        public SMission()
        {

        }

        // 변수가 변경되었을때 반드시 불러줌. 
        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }


        public override void UpdateDataPair(List< VarDataPair > DataList)
        {
            base.UpdateDataPair(DataList);
        }


        //GroupID를 얻어온다
        private long GetMyGID()
        {
            return GetVarValue(10703);
        }
        //내가 완료했고 보상은 획득한 finishedTID
        public long GetFinishedTID()
        {
            long nCurrentMissionGID = GetMyGID();
            long nFinishedTID = GetVarValue(10706);
            long nMyTID = 0;

            //최대바퀴수 32
            for (long lLoopCount = 1; lLoopCount < 32; ++lLoopCount)
            {
                //나의 현재 미션 TID
                nMyTID = nCurrentMissionGID + lLoopCount;
                if (nMyTID == nFinishedTID + 1 || nFinishedTID == 0)
                {
                    //내가 완수해야할 명수를 가져온다.
                    long lMissionCount = CSVDataParser.Instance.GetIntData("SpecialMissionReturn", "SR_MISSION_AMOUNT", nMyTID);

                    if (lMissionCount > 0)
                    {	//게임에서 해금한 명수를 가져온다.
                        long lFinishCount = GetVarValue(10705);

                        if (lFinishCount >= lMissionCount)
                        {	//목표를 만족한다면 내가 세력수장에게 완료보고해야할 MissionTID를 리턴
                            return nMyTID;
                        }
                    }
                    else	//내가 완수해야할 명수가 0이면 루프종료
                        break;
                }
            }

            return 0;
        }
        /// <summary>
        /// Moves forward while each next task's amount is met and returns the last one met; the
        /// finished ID itself is returned when none is. The next-task test compares against the
        /// original finished ID, so after one match the loop runs on only when that ID is 0.
        /// </summary>
        public long GetLastFinishedTID()
        {
            long nCurrentMissionGID = GetMyGID();
            long nFinishedTID = GetVarValue(10706);
            long nMyTID = 0;
            long nResult = nFinishedTID;

            //최대바퀴수 32
            for (long lLoopCount = 1; lLoopCount < 32; ++lLoopCount)
            {
                //나의 현재 미션 TID
                nMyTID = nCurrentMissionGID + lLoopCount;
                if (nMyTID == nFinishedTID + 1 || nFinishedTID == 0)
                {
                    //내가 완수해야할 명수를 가져온다.
                    long lMissionCount = CSVDataParser.Instance.GetIntData("SpecialMissionReturn", "SR_MISSION_AMOUNT", nMyTID);

                    if (lMissionCount > 0)
                    {	//게임에서 해금한 명수를 가져온다.
                        long lFinishCount = GetVarValue(10705);

                        if (lFinishCount >= lMissionCount)
                        {	//목표를 만족한다면 내가 세력수장에게 완료보고해야할 MissionTID를 리턴
                            nResult = nMyTID;
                            continue;
                        }
                        else
                            break;
                    }
                    else	//내가 완수해야할 명수가 0이면 루프종료
                        break;
                }
            }

            return nResult;
        }
        //더이상 완료할 퀘스트가 없다면 True
        public bool IsFinishedAndGainedMission()
        {
            long nCurrentMissionGID = GetMyGID();
            long nFinishedTID = GetVarValue(10706);

            // Only once a task beyond the group has been finished. True when the table amount for
            // the next task is negative; any other amount means more tasks remain.
            if (nFinishedTID > nCurrentMissionGID)
            {
                long lTIDMissionCount = CSVDataParser.Instance.GetIntData("SpecialMissionReturn", "SR_MISSION_AMOUNT", nFinishedTID + 1);
                //마지막 TID이므로 더이상 완료보고할 필요가 없다.
                if (lTIDMissionCount < 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
