/*
 * Holds the client-side state of one guild: members keyed by account ID, buildings keyed by
 * building ID, and the guild board posts, with guild-level values kept in the inherited
 * InventoryBase store that UpdateDataPair feeds. Members and buildings are created on first sight
 * through Add_GuildMember and GetNewBuilding, which hand back the existing object when the key is
 * already present, so callers can fill either one from incoming data. Most list and rank queries
 * walk m_MemberH and filter members by pending state, duty or guild war data. Each member that
 * passes goes into a StructSort as its key plus up to three numeric values, and the keys are read
 * back in sorted order. After each new post the board list is re-sorted so the highest post number
 * comes first.
 */
namespace LanvoTra.PlayerData
{
    using System.Collections.Generic;
    using System.Collections;
    using LanvoTra.Network.Guild;
    using UnityEngine;

    public class Guild : InventoryBase
    {
        /// <summary>
        /// Orders board posts by their no field, smaller first. Posts with equal numbers compare as
        /// 0, so List.Sort may leave such posts in any order.
        /// </summary>
        public class SortComparerClass : IComparer<GuildBoardInfo>
        {
            public int Compare(GuildBoardInfo a, GuildBoardInfo b)
            {
                if (a.no > b.no)
                    return 1;

                if (a.no < b.no)
                    return -1;

                return 0;
            }
        }

        /// <summary>
        /// Guild members keyed by account ID. Pending applicants are stored here too, beside full
        /// members, which is why most queries filter on IsPending or duty.
        /// </summary>
        private Dictionary<long, GuildMember> m_MemberH = new Dictionary<long, GuildMember>();
        /// <summary>
        /// Guild buildings keyed by building ID. GetBuildingList skips keys of zero or below.
        /// </summary>
        private Dictionary<long, GuildBuilding> m_BuildingH = new Dictionary<long, GuildBuilding>();

        // 변수들.
        public string Name { get; set; } // 화면 표시용, 언어 번역 끝난 상태.
        public string Notice { get; set; }
        public string Intro { get; set; }

        /// <summary>
        /// One comparer instance, reused for every board sort.
        /// </summary>
        private SortComparerClass boardCompare = new SortComparerClass();
        /// <summary>
        /// Board posts, unique by no and kept in descending no order by OnArrivedBoardData.
        /// </summary>
        private List<GuildBoardInfo> m_boardList = new List<GuildBoardInfo>();

        public void Reset()
        {
        }

        /// <summary>
        /// Passes each server var/value pair to the inherited Update in list order. The IsNew flag
        /// from each call is discarded.
        /// </summary>
        public override void UpdateDataPair(List<VarDataPair> DataList)
        {
            for (int i = 0; i < DataList.Count; i++)
            {
                VarDataPair data = DataList[i];
                bool IsNew;
                Update(data.Var, data.Value, out IsNew);
            }
        }

        /// <summary>
        /// Only positive AIDs are looked up. Zero, negative or unknown AIDs give null.
        /// </summary>
        public GuildMember Find_Member(long memberAID)
        {
            if (0 < memberAID &&
                m_MemberH.ContainsKey(memberAID) == true)
            {
                return m_MemberH[memberAID];
            }
            return null;
        }

        /// <summary>
        /// 길드원을 추가한다. 이미 존재하면, 새델로 추가하지 않고 리턴. IsNew는 새로 추가했는지 플래그.
        /// </summary>
        public GuildMember Add_GuildMember(long memberAID, out bool IsNew)
        {
            // Only a positive AID can match an existing member. Any other AID goes straight to
            // creating a fresh GuildMember under that key.
            if (0 < memberAID &&
                m_MemberH.ContainsKey(memberAID) == true)
            {
                IsNew = false;
                return m_MemberH[memberAID];
            }
            else
            {
                GuildMember new_member = new GuildMember();
                m_MemberH.Add(memberAID, new_member);
                IsNew = true;
                return new_member;
            }
        }

        /// <summary>
        /// 길드원을 퇴장시킨다.
        /// </summary>
        public bool Delete_Member(long memberAID)
        {
            // Returns false, with nothing removed, for a non-positive or unknown AID.
            if (0 < memberAID &&
                m_MemberH.ContainsKey(memberAID) == true)
            {
                m_MemberH.Remove(memberAID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 길드원 권한별 정렬
        /// </summary>
        public List<long> GetList_Member()
        {
            // Each kept member goes into the sorter as its AID followed by duty, in-guild
            // contribution and player level, in that order. StructSort decides how these values
            // and the Sort flags shape the result.
            StructSort structSort = new StructSort();
            IDictionaryEnumerator It = (IDictionaryEnumerator)m_MemberH.GetEnumerator();
            while (It.MoveNext())
            {
                long aid = (long)It.Key;
                GuildMember member = (GuildMember)It.Value;
                long duty;
                member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_DUTY, out duty);

                // 가입 대기인 애들은 제외.
                if (duty < (long)Enums.GuildDutyCode.GUILD_DUTY_WAIT)
                {
                    // 레벨 높고, 현재 기여도 높은 순으로 정렬해야 히.
                    long level = CSUsersInfo.Instance.GetPlayerLevel(aid);
                    long inGuildContributePoint;
                    member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_IN_GUILD_CONTRIBUTE, out inGuildContributePoint);
                    // Reached only for duty codes below GUILD_DUTY_WAIT, so members at or above
                    // that code never appear in the result.
                    structSort.AddData(aid, duty, inGuildContributePoint, level);
                }
            }
            structSort.Sort(true, false, false);

            List<long> list = new List<long>();
            // The result holds only the AIDs, in the order StructSort left them.
            for (int i = 0; i < structSort.GetSize(); i++)
            {
                LongSortingData data = new LongSortingData();
                structSort.GetData(i, ref data);
                list.Add(data.KeyValue);
            }
            // Clears the sorter's data once the keys have been copied out.
            structSort.Reset(); structSort = null;
            return list;
        }

        /// <summary>
        /// 현재 조직원 총 수.
        /// </summary>
        public long GetMemberCount()
        {
            long count = 0;
            // The total comes from the guild's own GUILD_MEMBER_COUNT value, not from the size of
            // m_MemberH.
            count = GetVarValue((long)Enums.DataVarNameGuild.GUILD_MEMBER_COUNT);

            // 현재 신청서를 고려한 대기자만 추가로 더 뺍니다. 사람 수 꽉찼을때 신청서 보내고, 꽉찬 상태 유지하면서 갑자기 회원이 그만둔 경우
            // SB에서 승인신청을 누르면 Count가 초과되는 버그 방지.
            long pendingMemberCount = 0; // 대기자 수.
            // Pending members are counted only among those GetList_Member returns, which are the
            // members with duty below GUILD_DUTY_WAIT. For example, a stored count of 30 with 2
            // such pending members gives 28.
            List<long> memberList = GetList_Member();
            for (int i = 0; i < memberList.Count; i++)
            {
                GuildMember tmpMember = Find_Member(memberList[i]);
                if (tmpMember != null && tmpMember.IsPending() == true)
                {
                    pendingMemberCount++;
                }
            }
            count -= pendingMemberCount;
            return count;
        }

        /// <summary>
        /// 가입 대기자 리스트.
        /// </summary>
        public List<long> GetList_Applicant()
        {
            // Applicants are every entry whose IsPending is true, in dictionary order and
            // unsorted.
            List<long> list = new List<long>();

            IDictionaryEnumerator It = (IDictionaryEnumerator)m_MemberH.GetEnumerator();
            while (It.MoveNext())
            {
                if (((GuildMember)It.Value).IsPending())
                {
                    list.Add((long)It.Key);
                }
            }
            return list;
        }

        /// <summary>
        /// 특정 권한을 가진 길드원의 수.
        /// </summary>
        public long GetCount_Duty(long duty)
        {
            // Counts every entry whose duty value equals the argument exactly, pending entries
            // included.
            long count = 0;

            IDictionaryEnumerator It = (IDictionaryEnumerator)m_MemberH.GetEnumerator();
            while (It.MoveNext())
            {
                if (duty == ((GuildMember)It.Value).GetVarValue((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_DUTY))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// 특정 권한을 가진 길드원의 리스트.
        /// </summary>
        public List<long> GetMemberList_Duty(long duty)
        {
            // Matches duty exactly over every entry, pending ones included. The result is
            // unsorted.
            List<long> list = new List<long>();

            IDictionaryEnumerator It = (IDictionaryEnumerator)m_MemberH.GetEnumerator();
            while (It.MoveNext())
            {
                if (duty == ((GuildMember)It.Value).GetVarValue((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_DUTY))
                {
                    // Unlike the other lists, the AID added here is read from the member's
                    // GUILD_MEMBER_AID value rather than taken from the dictionary key.
                    long memberAID = ((GuildMember)It.Value).GetVarValue((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_AID);
                    list.Add(memberAID);
                }
            }
            return list;
        }

        /// <summary>
        /// 길드원 어드민 간부랑 길마만 보는 조직내 기여도
        /// </summary>
        public long GetInMemberContributeRank(long usrAID)
        {
            // Stays 0 when usrAID is absent or filtered out, so 0 means unranked.
            long rank = 0;
            StructSort structSort = new StructSort();

            IDictionaryEnumerator It = (IDictionaryEnumerator)m_MemberH.GetEnumerator();
            while (It.MoveNext())
            {
                long aid = (long)It.Key;
                GuildMember member = (GuildMember)It.Value;
                long duty;
                member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_DUTY, out duty);

                // 가입 대기인 애들은 제외.
                if (duty < (long)Enums.GuildDutyCode.GUILD_DUTY_WAIT)
                {
                    // 조직내 기여... 만
                    long InMemberContributePoint;
                    member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_IN_GUILD_CONTRIBUTE, out InMemberContributePoint);
                    long level = CSUsersInfo.Instance.GetPlayerLevel(aid);
                    // Here contribution is the first sort value, followed by duty and then level,
                    // and the Sort flags differ from GetList_Member's.
                    structSort.AddData(aid, InMemberContributePoint, duty, level);
                }
            }
            structSort.Sort(false, true, false);
            for (int i = 0; i < structSort.GetSize(); i++)
            {
                LongSortingData data = new LongSortingData();
                structSort.GetData(i, ref data);
                if (data.KeyValue == usrAID)
                {
                    // Rank is 1-based: the member at sorted index 2 gets rank 3.
                    rank = i + 1;
                }
            }
            structSort.Reset();
            return rank;
        }

        #region Building
        /// <summary>
        /// 건물 리스트
        /// </summary>
        public List<long> GetBuildingList()
        {
            List<long> list = new List<long>();

            IDictionaryEnumerator It = (IDictionaryEnumerator)m_BuildingH.GetEnumerator();
            while (It.MoveNext())
            {
                long id = (long)It.Key;
                // Keys of zero or below stay in the dictionary but are never listed.
                if (id > 0)
                {
                    list.Add(id);
                }
            }
            // Plain ascending ID order: IDs 12, 3, 7 come back as 3, 7, 12.
            list.Sort();
            return list;
        }

        /// <summary>
        /// 건물 삭제
        /// </summary>
        public bool DeleteBuilding(long BuildingID)
        {
            // Returns false and leaves the dictionary unchanged when the ID is unknown.
            if (m_BuildingH.ContainsKey(BuildingID))
            {
                m_BuildingH.Remove(BuildingID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 건물 찾기
        /// </summary>
        public GuildBuilding FindBuilding(long buildingID)
        {
            if (m_BuildingH.ContainsKey(buildingID))
            {
                return m_BuildingH[buildingID];
            }
            return null;
        }

        /// <summary>
        /// 건물 새로 추가하거나, 플래그에 따라 originNation 객체를 리턴.
        /// </summary>
        public GuildBuilding GetNewBuilding(long buildingID, out bool IsNew)
        {
            // Returns the stored building when the ID exists. Otherwise it creates, stores and
            // returns an empty one. Unlike members, any ID value is accepted here.
            if (m_BuildingH.ContainsKey(buildingID))
            {
                IsNew = false;
                return m_BuildingH[buildingID];
            }
            else
            {
                GuildBuilding new_bundling = new GuildBuilding();
                m_BuildingH.Add(buildingID, new_bundling);
                IsNew = true;
                return new_bundling;
            }
        }
        #endregion


        /// <summary>
        /// 게시글 관련.
        /// </summary>
        #region Board
        public void InitBoard()
        {
            // Empties the posts so a fresh board load starts over. The duplicate check in
            // OnArrivedBoardData only sees posts still in the list.
            m_boardList.Clear();
        }

        public void OnArrivedBoardData(long no, long AID, System.DateTime a_writeTime, string a_comments)
        {
            // A post whose number is already present is ignored, so a repeated arrival neither
            // replaces its text nor changes the order.
            if (!IsContain(no))
            {
                GuildBoardInfo _info = new GuildBoardInfo();
                _info.no = no;
                _info.AID = AID;
                _info.writeTime = a_writeTime;
                _info.comments = a_comments;
                m_boardList.Add(_info);

                if (CSUtils.IsDebug())
                    Debug.Log("Board Arrived: " + a_comments);

                // Sorting ascending by no and then reversing leaves the highest number first:
                // posts 3, 7, 5 end as 7, 5, 3. The whole list is re-sorted on every new post.
                m_boardList.Sort(boardCompare);
                m_boardList.Reverse();
            }
        }

        /// <summary>
        /// Linear scan of the posts by number, stopping at the first match.
        /// </summary>
        private bool IsContain(long a_Number)
        {
            bool _result = false;
            if (m_boardList != null)
            {
                for (int i = 0; i < m_boardList.Count; ++i)
                {
                    if (m_boardList[i].no == a_Number)
                    {
                        _result = true;
                        break;
                    }
                }
            }

            return _result;
        }

        public void DeleteBoardData(long a_no)
        {
            // The break after RemoveAt is needed because n holds the starting count, so continuing
            // would index past the shortened list. Only the first post with that number is
            // removed, and an unknown number does nothing.
            for (int i = 0, n = m_boardList.Count; i < n; ++i)
            {
                if (m_boardList[i].no == a_no)
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("Delete Succeed: " + a_no);

                    m_boardList.RemoveAt(i);
                    break;
                }
            }
        }

        public List<GuildBoardInfo> GetBoardList()
        {
            // Returns the internal list itself, not a copy. Callers see later arrivals and
            // deletions, and any change they make alters the guild's board.
            return m_boardList;
        }
        #endregion

        #region GWAR
        /// <summary>
        /// 특정 정렬거친 AID리스트 반환, "길드전 참가자" 리스트.
        /// </summary>
        public List<long> GetGwarApplicantList()
        {
            // 없어도, 리스트 만들어질 때, 없으면 맨 아래에 넣어줄 겁니다.
            bool IsContainMyAID = false;
            // Members are dropped, in this order, for a participation flag other than 1 when their
            // player info is loaded, for being pending, or for duty at or above
            // GUILD_DUTY_DISMISSAL. Members with no player info skip the participation check.
            long myAID = CSPlayer.Instance.GetMyAID();
            StructSort structSort = new StructSort();
            IDictionaryEnumerator It = (IDictionaryEnumerator)m_MemberH.GetEnumerator();
            while (It.MoveNext())
            {
                long aid = (long)It.Key;
                GuildMember member = (GuildMember)It.Value;

                // 길드전 얘들.
                PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(aid);
                if (playerInfo != null)
                {
                    // 길드전 참여를 해제한 놈은 제외
                    long isGWarParticipation;
                    playerInfo.GetPlayerNormalData((long)Enums.DataVarNameInfoPlayer.USER_INFO_IS_GUILD_WAR_PARTICIPATION, out isGWarParticipation);
                    if (isGWarParticipation != 1)
                    {
                        continue;
                    }
                }

                // pending 상태애들은 제외.
                if (member.IsPending() == false)
                {
                    // row데이터는 쿼리 주기가 달라서, 하나의 AID에 statueData못 받아올 수도 있거든여.
                    // 해고자는 제외.
                    long duty;
                    member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_DUTY, out duty);
                    if (duty < (long)Enums.GuildDutyCode.GUILD_DUTY_DISMISSAL)
                    {
                        // 이거 최대 전투력 순.
                        long maxCP = CSPlayer.Instance.GetLastMaxPower(aid);
                        // Maximum combat power is the only sort value; the two trailing zeros give
                        // nothing else to order by.
                        structSort.AddData(aid, maxCP, 0, 0);

                        // 내꺼도 했네?
                        if (myAID == aid)
                        {
                            // Set only when the local player passes every filter, so a
                            // filtered-out local player is never added.
                            IsContainMyAID = true;
                        }
                    }
                }
            }
            structSort.Sort(false, false, false);

            List<long> list = new List<long>();

            // 내 AID가 들어있다면, 맨 앞에 추가!
            if (IsContainMyAID)
            {
                // The local player goes first, ahead of the sorted order, and is skipped when met
                // again in the loop below so it appears only once.
                list.Add(myAID);
            }

            for (int i = 0; i < structSort.GetSize(); i++)
            {
                LongSortingData data = new LongSortingData();
                structSort.GetData(i, ref data);

                // 내꺼면 맨 앞에 이미 추가했기 때문에 필요 없제.
                if (IsContainMyAID && data.KeyValue == myAID)
                    continue;

                list.Add(data.KeyValue);
            }
            structSort.Reset();
            return list;
        }

        public List<long> GetGWarParticipantList()
        {
            // 없어도, 리스트 만들어질 때, 없으면 맨 아래에 넣어줄 겁니다.
            bool IsContainMyAID = false;
            // Keeps non-pending members whose war status is GuildWarStatus_Ready and whose player
            // info is loaded, sorted on war power level and then maximum combat power.
            long myAID = CSPlayer.Instance.GetMyAID();
            StructSort structSort = new StructSort();
            IDictionaryEnumerator It = (IDictionaryEnumerator)m_MemberH.GetEnumerator();
            while (It.MoveNext())
            {
                long aid = (long)It.Key;
                GuildMember member = (GuildMember)It.Value;

                // pending 상태애들은 제외.
                if (member.IsPending() == false)
                {
                    long guildWarStatus;
                    member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_GUILD_WAR_STATUS, out guildWarStatus);
                    if (guildWarStatus == (long)Enums.GuildWarStatus.GuildWarStatus_Ready)
                    {
                        // row데이터는 쿼리 주기가 달라서, 하나의 AID에 statueData못 받아올 수도 있거든여.
                        PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(aid);
                        if (playerInfo != null)
                        {
                            long powerLevel;
                            member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_GUILD_WAR_POWER_LEVEL, out powerLevel);

                            // 이거 최대 전투력 순.
                            long maxCP = CSPlayer.Instance.GetLastMaxPower(aid);
                            structSort.AddData(aid, powerLevel, maxCP, 0);

                            // 내꺼도 했네?
                            if (myAID == aid)
                            {
                                IsContainMyAID = true;
                            }
                        }
                    }
                }
            }
            structSort.Sort(false, false, false);

            List<long> list = new List<long>();

            // 내 AID가 들어있다면, 맨 앞에 추가!
            if (IsContainMyAID)
            {
                // Same placement as the applicant list: the local player leads and is not repeated
                // later.
                list.Add(myAID);
            }

            for (int i = 0; i < structSort.GetSize(); i++)
            {
                LongSortingData data = new LongSortingData();
                structSort.GetData(i, ref data);

                // 이미 위에서 추가 했으면 넘어감
                if (IsContainMyAID && data.KeyValue == myAID)
                    continue;

                list.Add(data.KeyValue);
            }
            structSort.Reset();
            return list;
        }

        public List<long> GetMyGWarResultInfoList()
        {
            List<long> list = new List<long>();

            // 길드전 시작 전이면, 정보 표시 안돼요.
            long gwarState;
            // While the global war state is GuildWarStatus_ReadyTime, the result is an empty list
            // and the members are not examined.
            GlobalInfo.Instance.GetData((long)Enums.DataVarNameGlobal.GUILD_WAR_STATUS, out gwarState);
            if (gwarState == (long)Enums.GuildWarStatus.GuildWarStatus_ReadyTime)
            {
                return list;
            }

            StructSort structSort = new StructSort();
            IDictionaryEnumerator It = (IDictionaryEnumerator)m_MemberH.GetEnumerator();
            while (It.MoveNext())
            {
                long aid = (long)It.Key;
                GuildMember member = (GuildMember)It.Value;

                long duty;
                member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_DUTY, out duty);

                // pending 상태애들은 제외.
                if (member.IsPending() == false)
                {
                    long powerLevel;
                    member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_GUILD_WAR_POWER_LEVEL, out powerLevel);
                    // Only non-pending members with a positive war power level are listed, so
                    // those at zero drop out.
                    if (powerLevel > 0)
                    {
                        long point, won, lose;
                        // The sort values are war points, wins and losses, in that order, and the
                        // third Sort flag is set, unlike in the member lists.
                        member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_GUILD_WAR_POINT, out point);
                        member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_GUILD_WAR_WON, out won);
                        member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_GUILD_WAR_LOSE, out lose);
                        // GWAR_POINT 높고 승리 높은 순.
                        structSort.AddData(aid, point, won, lose);
                    }
                }
            }
            structSort.Sort(false, false, true);

            for (int i = 0; i < structSort.GetSize(); i++)
            {
                LongSortingData data = new LongSortingData();
                structSort.GetData(i, ref data);
                list.Add(data.KeyValue);
            }
            structSort.Reset();
            return list;
        }

        public long GetGWarRank(long uaerAID)
        {
            // Stays -1 when the AID is missing, pending or lacks a positive war power level.
            // Otherwise the rank is the sorted index plus one.
            long rank = -1;
            StructSort structSort = new StructSort();
            IDictionaryEnumerator It = (IDictionaryEnumerator)m_MemberH.GetEnumerator();
            while (It.MoveNext())
            {
                long aid = (long)It.Key;
                GuildMember member = (GuildMember)It.Value;

                long duty;
                member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_DUTY, out duty);

                // pending 상태애들은 제외.
                if (member.IsPending() == false)
                {
                    long powerLevel;
                    member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_GUILD_WAR_POWER_LEVEL, out powerLevel);
                    if (powerLevel > 0)
                    {
                        long point, won, lose;
                        member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_GUILD_WAR_POINT, out point);
                        member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_GUILD_WAR_WON, out won);
                        member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_GUILD_WAR_LOSE, out lose);
                        // 승점 높고 승리 높은 순.
                        structSort.AddData(aid, point, won, lose);
                    }
                }
            }
            // Uses the same filters, values and flags as GetMyGWarResultInfoList. The rank
            // therefore equals the 1-based position in that list whenever the war state does not
            // empty it.
            structSort.Sort(false, false, true);
            for (int i = 0; i < structSort.GetSize(); i++)
            {
                LongSortingData data = new LongSortingData();
                structSort.GetData(i, ref data);
                if (data.KeyValue == uaerAID)
                {
                    rank = i + 1;
                }
            }
            structSort.Reset();
            return rank;
        }
        #endregion

        /// <summary>
        /// 특정 정렬거친 AID리스트 반환
        /// </summary>
        public List<long> GetMemberValueListByAscending(long enumKey)
        {
            // Lists non-pending members whose value for the given member data key is positive,
            // ordered by that single value as StructSort arranges it. Members with zero or
            // negative values are left out.
            StructSort structSort = new StructSort();
            IDictionaryEnumerator It = (IDictionaryEnumerator)m_MemberH.GetEnumerator();
            while (It.MoveNext())
            {
                long aid = (long)It.Key;
                GuildMember member = (GuildMember)It.Value;

                long duty;
                member.GetData((long)Enums.DataVarNameGuildMember.GUILD_MEMBER_DUTY, out duty);

                // pending 상태애들은 제외.
                if (member.IsPending() == false)
                {
                    long value;
                    member.GetData(enumKey, out value);
                    if (value > 0)
                    {
                        structSort.AddData(aid, value, 0, 0);
                    }
                }
            }
            structSort.Sort(false, false, false);

            List<long> list = new List<long>();
            for (int i = 0; i < structSort.GetSize(); i++)
            {
                LongSortingData data = new LongSortingData();
                structSort.GetData(i, ref data);
                list.Add(data.KeyValue);
            }
            structSort.Reset();
            return list;
        }
    }
}
