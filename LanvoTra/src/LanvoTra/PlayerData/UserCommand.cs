/*
 * Variable store for one user command, with helpers for the time left until the command ends. A
 * batch update that sets variable 705 to 0 also resets the client-side variable 30010. The time
 * helpers all use GetLeftTimeSpan, which takes the end time in variable 708 minus CSTimeManager's
 * synced current time.
 */
using System;
using System.Collections.Generic;
using LanvoTra.PlayerData;

namespace LanvoTra.PlayerData
{
    // brief : 유저 명령 정보를 담고 있는 구조체.
    public class UserCommand : InventoryBase
    {
        public UserCommand()
        {
        }

        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }

        public override void UpdateDataPair(List< VarDataPair > DataList)
        {
            base.UpdateDataPair(DataList);

            if (CSPlayer.Instance.IsDBDataDownLoaded == true)
            {
                for (int i = 0; i < DataList.Count; ++i)
                {
                    if (DataList[ i ] is VarDataPair)
                    {
                        VarDataPair varDataPair = DataList[ i ];

                        if (varDataPair.Var == 705 && varDataPair.Value == 0)
                        {
                            bool bIsNew;
                            // Goes through this class's Update, so 30010 is stored in this
                            // command's own store.
                            Update(30010, 0, out bIsNew);
                        }
                    }
                }
            }
        }

        // 명령 종료 시각까지 남은 시간
        private TimeSpan GetLeftTimeSpan()
        {
            long endTime = 0;
            GetData(708, out endTime);
            // Variable 708 holds the end time in the long form that CSUtils converts to a
            // DateTime.
            DateTime endDateTime = CSUtils.GetConvertedDateTimeFromLong(endTime);
            TimeSpan leftSpan = endDateTime - TSingleton< CSTimeManager >.Instance.GetCurSyncTime();
            return leftSpan;
        }

        public bool IsLeftTime()
        {
            // Strictly positive: at exactly zero left this is false, while IsRestTime is true.
            if (GetLeftTimeSpan().CompareTo(TimeSpan.Zero) > 0)
            {
                return true;
            }

            return false;
        }

        public double GetLeftTimeSec()
        {
            TimeSpan leftSpan = GetLeftTimeSpan();
            if (leftSpan.CompareTo(TimeSpan.Zero) > 0)
            {
                // For example, an end time 90 seconds ahead gives 90. A past end time gives 0,
                // never a negative value.
                return leftSpan.TotalSeconds;
            }

            return 0;
        }

        public string GetLeftTimeStr()
        {
            TimeSpan leftSpan = GetLeftTimeSpan();
            if (leftSpan.CompareTo(TimeSpan.Zero) > 0)
            {
                return TSingleton< CSTimeManager >.Instance.GetTimeStr(leftSpan);
            }

            // An ended command gives an empty string, not a zero-time string.
            return string.Empty;
        }

        public bool IsRestTime()
        {
            TimeSpan leftSpan = GetLeftTimeSpan();
            // Goes through float before the >= 0 test, so zero counts as rest time, unlike
            // IsLeftTime.
            float leftSec = (float)leftSpan.TotalSeconds;
            if (leftSec >= 0f)
            {
                return true;
            }

            return false;
        }

        public string GetRestTimeSTR()
        {
            TimeSpan leftSpan = GetLeftTimeSpan();
            float leftSec = (float)leftSpan.TotalSeconds;
            // With zero left, this still formats the zero span, whereas GetLeftTimeStr returns
            // empty.
            if (leftSec >= 0f)
            {
                return TSingleton< CSTimeManager >.Instance.GetTimeStr(leftSpan);
            }

            return string.Empty;
        }
    }
}
