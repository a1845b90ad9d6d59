// Stand-in for the game's login and game server
//
// Formation, stage battles, the daily dungeon and the sweep (CSG10_5, CSG27_1, CSBattleObjectMgr,
// CSBattleController, CSG10_17). "->" is the answer.
//   At load: the stages and daily dungeons of the Nation table as nations of the player
//     (categorised NATION_PAR1 <nation>, var 305 the day's entries, a stage's 303 1 = its last troop beaten) with their beaten troops
//     (22021, var 402 troop, 404 1 = cleared, 405 stars) and the stages' troops open to fight (404 0); a first squad (22010, squad 31 of group 30) with the
//     first three commanders placed, made once.
//   PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3: varint position (1..12 as CSG10_5 sends it, 10..12
//     the helpers; -1 takes the commander out), cmd UID (0 empties the position), squad TID
//     -> categorised 22010 squad -> PCCOMMAND_GC_ACK_CONFIRM_CMDPOS_BIN_VAR0; a commander new to a
//     squad that holds the level's most (3, 4 from level 30, 5 from 40, 6 from 50), on an empty
//     position -> the ack only (on a taken one it takes that commander's place)
//   PCCOMMAND_CG_ACK_CLEAR_ALLCMDPOS_VAR1: varint squad TID -> the squad with every position
//     emptied (categorised 22010) -> PCCOMMAND_GC_ACK_CONFIRM_CMDPOS_BIN_VAR0
//   CMD_C2GPSTART_WAR: varint nation, troop, continuous, dungeon (a private dungeon's run: GameService.Dungeon.cs);
//     a stage (NAT_TYPE 1) is fought by squad group 10's chosen squad (g10_5), the others by group 30's;
//     the troop becomes the player's var 10037 (PLAYER_TROOP_POSID_TID, the last battle's troop)
//     no commander placed -> no fight
//     -> the fighters' commanders (the enemy's under an owner of their own, nation 2), each with
//        its force (123) and max force (166); categorised 22402/22403 battle objects (position
//        14202, commander TID 14203, action points 14207); 22404 battle vars (troop 14003, detail
//        type 14007); PCCOMMAND_GC_ACTIONLIST_VAR2; command PCCOMMANDID_GC_READY_BATTLE
//   PACKETNUM_BATTLE_CHANGE_BATTLE_ACT_ENDED: varint 0 (start UI up) -> PCCOMMAND_GC_CHANGE_BATTLECHARACTER_BIN_VAR2
//     (first to act); 1 (start effect done) -> the fight, one turn every BattleTurnMs:
//     PCCOMMAND_GC_CHANGE_BATTLECHARACTER_BIN_VAR2 (who acts), in manual play on the player's turn
//     PCCOMMAND_GC_SELECTED_TARGET_AND_SKILLNUM_PAR2 and a wait for USE_SKILL (BattleTurnWaitMs),
//     kind 4 PCCOMMAND_GC_ATTACK_STOPPED (attacker, target, skill, hit 1, damage, last 1),
//     the target's force (categorised 123) and PCOMMANDID_GC_UPDATEHP_CMD_VAR2, on death
//     PCCOMMAND_GC_DELETED_TARGET_VAR3; when a side has fallen the beaten troop (22021 404/405),
//     PCCOMMAND_GC_BATTLE_END_VAR1 (1 = the player won), PCCOMMAND_GC_BATTLE_RESULT_BIN_VAR8 (detail
//     type, end type, win type, player exp, commander exp, silver, item UID, count) and the player's
//     vars (exp 10024, level, silver) with the rewards (TPOS_EXP, TPOS_SILVER) applied, the same exp
//     to the player's fighting commanders (22004 CMDEXP/level by the Exp table); the item is
//     the first of the troop's drops (TPOS_DROPITEM_1..3, its ItemDrop row), given (22012).
//   PCCOMMAND_CG_REQ_TOGGLE_ENTRUST_BIN_VAR1: varint 0/1 -> PCCOMMAND_CS_BATTLE_AUTOMODE_BIN1 (1 auto, 0 manual)
//   PCCOMMAND_CG_REQ_USE_SKILL_PAR2: varint skill, target -> the player's waiting turn goes on
//     that target (the attack answers above); outside a battle, with the player's own guild id as
//     the target, the guild skill (GameService.Guild.cs); else (auto turned on before the battle
//     exists: skill 3, target 0) nothing
//   PCCOMMAND_CG_REQ_GOTOWAR_USING_ITEM_VAR3: varint nation, troop, count; a cleared troop, count
//     sweep tickets (item 1) and count * TPOS_NEED_ORDER orders, all taken (else no run)
//     -> the ticket (22012 or PCCOMMAND_GC_DELETED_ITEM_BIN_VAR2), the dropped items (22012)
//     -> PCCOMMAND_GC_USE_ITEMCMD_CHANGE_IDLE_STATUS_VAR1 (count, per run: drops of type 2/tid/amount/uid)
//     -> player vars with the rewards, the squad's commanders with the exp -> PCCOMMAND_GC_ACK_GOTOWAR_USING_ITEM_VAR1
//
// Other jobs' battles (duels, 1v1 ranking, private dungeons) call StartBattle with two sides
// (FightersOfSquad / FightersOfTroop / FightersOfOther) and an end action; see StartBattle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DralaTec;
using LanvoTra;

namespace GameServer
{
    public partial class GameService
    {
        // Var ids the client reads (DataVarIds, CSPlayer.eParameter, PlayerVarIds).
        private const long VAR_CMD_NATION = 104, VAR_CUR_FORCE = 123, VAR_MAX_FORCE = 166, VAR_CMD_LEVEL = 105, VAR_CMD_TID = (long)COMMAND_ID.COMMAND_ID_CMD_TID, VAR_CMD_UID = (long)COMMAND_ID.COMMAND_ID_CMD_UID;
        private const long VAR_SQUAD_TID = 503, VAR_SQUAD_SELECTED = 504, VAR_SQUAD_POS_FIRST = 505;
        private const long VAR_TROOP_TID = 402, VAR_TROOP_CLEAR = 404, VAR_TROOP_STARS = 405, VAR_NATION_ENTRIES = 305, VAR_NATION_CLEARED = 303;
        private const long VAR_BO_POSITION = 14202, VAR_BO_CMD_TID = 14203, VAR_BO_AP = 14207;
        private const long VAR_BATTLE_TROOP = 14003, VAR_BATTLE_DETAIL_TYPE = 14007;
        private const long VAR_PLAYER_EXP = 10024, VAR_AUTO_BATTLE = 10124;
        private const long MAIN_SQUAD_GID = 30, STAGE_SQUAD_GID = 10;
        // The sweep ticket (CSReadOnly.DEF_ITEM_TID_SWEEP).
        private const long SWEEP_ITEM_TID = 1;
        // The enemy's commanders belong to an owner of their own, in the client's "other nation" (GlobalVar.CONST_OTHERNATIONID).
        private const long ENEMY_NATION = 2;

        /// <summary>One commander in a battle: its id (the player's own commander UID, or one made for the enemy), stats and force.</summary>
        public class Fighter
        {
            public long Id, Tid, Level = 1, Position, Hp, MaxHp, Attack, Defence, OwnerAid;
            public bool Left;
        }

        /// <summary>A battle of a session: the two sides, what it is (troop, detail type) and what happens at its end.</summary>
        public class Battle
        {
            public List<Fighter> Fighters = new List<Fighter>();
            public long NationTID, TroopsTID, DetailType;
            public bool Auto, Running;
            public int Next;
            // The player's chosen target on a manual turn (USE_SKILL), -1 while waiting.
            public long ChosenTarget = -1;
            public readonly SemaphoreSlim Chosen = new SemaphoreSlim(0);
            // Called when a side has fallen (won = the left side, the session's player, stands), before BATTLE_END.
            public Action<Session, Battle, bool> OnEnd;
            // Two battles of one result (a duel's sides): Decide turns the fight's own result into
            // the one that counts, and Decided ends a fight whose result the other one decided.
            public Func<bool, bool> Decide;
            public volatile bool Decided;
            public IEnumerable<Fighter> Alive(bool left) { return Fighters.Where(f => f.Left == left && f.Hp > 0); }
        }

        #region Fighters
        /// <summary>A commander's fighting stats from the Commander table (CMD_STR attack, CMD_INT defence, CMD_WIL force) and its level.</summary>
        private static Fighter MakeFighter(long id, long tid, long level, bool left, long position, long ownerAid)
        {
            Dictionary<string, string> row = ServerTables.Row("Commander", tid);
            long str = Math.Max(1, ServerTables.Long(row, "CMD_STR")), intel = Math.Max(1, ServerTables.Long(row, "CMD_INT")), wil = Math.Max(1, ServerTables.Long(row, "CMD_WIL"));
            level = Math.Max(1, level);
            long hp = 100 + wil + level * 10;
            return new Fighter { Id = id, Tid = tid, Level = level, Left = left, Position = position, Hp = hp, MaxHp = hp, Attack = 20 + str + level * 2, Defence = intel + level, OwnerAid = ownerAid };
        }

        /// <summary>The player's selected squad of the main group (CSG27_1 squad 30), commanders on their positions 1..9.</summary>
        public List<Fighter> FightersOfSquad(Account account, bool left = true)
        {
            return FightersOfSquadGroup(account, MAIN_SQUAD_GID, left);
        }

        /// <summary>The chosen squad of a squad group (10 the stages' of g10_5, 30 the daily dungeon's).</summary>
        private List<Fighter> FightersOfSquadGroup(Account account, long groupID, bool left)
        {
            return m_accounts.Read(() =>
            {
                List<Fighter> list = new List<Fighter>();
                SortedDictionary<long, long> squad = SelectedSquad(account, groupID);
                if (squad == null)
                    return list;
                // Positions 1..9 are the grid; the helpers' 10..12 are off it (CSBattleObjectMgr.IsForwardable) and don't fight.
                for (long i = 0; i < 9; ++i)
                {
                    long uid;
                    SortedDictionary<long, long> cmd;
                    if (squad.TryGetValue(VAR_SQUAD_POS_FIRST + i, out uid) && uid > 0 && account.Objects((long)NationVar.COMMANDER_AID).TryGetValue(uid, out cmd))
                    {
                        long tid, level;
                        cmd.TryGetValue(VAR_CMD_TID, out tid);
                        cmd.TryGetValue(VAR_CMD_LEVEL, out level);
                        list.Add(MakeFighter(uid, tid, level, left, i + 1, account.Aid));
                    }
                }
                return list;
            });
        }

        /// <summary>A troop's enemy formation (TPOS_CORD_1..9 commander TIDs at TPOS_LV), as the right side.</summary>
        public List<Fighter> FightersOfTroop(long troopsTID, long ownerAid)
        {
            Dictionary<string, string> row = ServerTables.Row("TroopsPosition", troopsTID);
            List<Fighter> list = new List<Fighter>();
            for (int p = 1; p <= 9; ++p)
            {
                long tid = ServerTables.Long(row, "TPOS_CORD_" + p);
                if (tid > 0)
                    list.Add(MakeFighter(ownerAid * 100 + p, tid, ServerTables.Long(row, "TPOS_LV"), false, p, ownerAid));
            }
            return list;
        }

        /// <summary>Another character's selected squad as the right side (duels, 1v1 ranking).</summary>
        public List<Fighter> FightersOfOther(Account other)
        {
            return FightersOfSquad(other, false);
        }

        private static SortedDictionary<long, long> SelectedSquad(Account account, long groupID)
        {
            foreach (KeyValuePair<long, SortedDictionary<long, long>> squad in account.Objects((long)NationVar.FORMTAION_AID))
            {
                long selected;
                if (squad.Key > groupID && squad.Key <= groupID + 3 && squad.Value.TryGetValue(VAR_SQUAD_SELECTED, out selected) && selected == 1)
                    return squad.Value;
            }
            return null;
        }
        #endregion

        #region Battle
        /// <summary>
        /// Starts a battle of the session's player (left) against the right side: sends the
        /// fighters, the battle objects and vars, the action list and READY_BATTLE; the client then
        /// loads the battle scene and the fight runs on its ACT_ENDED. onEnd runs when a side has
        /// fallen (true: the player won), before BATTLE_END; it sends its own result packet.
        /// </summary>
        public Battle StartBattle(Session session, List<Fighter> left, List<Fighter> right, long detailType, long troopsTID, Action<Session, Battle, bool> onEnd)
        {
            Battle battle = new Battle { DetailType = detailType, TroopsTID = troopsTID, OnEnd = onEnd };
            battle.Auto = m_accounts.Read(() => session.Account.PlayerVars.TryGetValue(VAR_AUTO_BATTLE, out long auto) && auto == 1);
            battle.Fighters.AddRange(left);
            battle.Fighters.AddRange(right);
            m_accounts.Update(() => session.Account.Battle = battle);

            foreach (Fighter f in battle.Fighters)
                SendFighterForce(session, f);
            foreach (Fighter f in battle.Fighters)
            {
                VarDataPair key = new VarDataPair { Var = VarConstInt64.BATTLEINFO_CATEGORIE, Value = f.Id };
                session.Connection.SendCategorized(session.Account.Aid, key, new VarDataPair { Var = VarConstInt64.BATTLEINFO_VAR, Value = f.Id },
                    new SortedDictionary<long, long> { { VAR_BO_POSITION, f.Position }, { VAR_BO_CMD_TID, f.Tid }, { VAR_BO_AP, 0 } });
            }
            VarDataPair ui = new VarDataPair { Var = VarConstInt64.BATTLEUI_CATEGORIE, Value = session.Account.Aid };
            session.Connection.SendCategorized(session.Account.Aid, ui, ui, new SortedDictionary<long, long> { { VAR_BATTLE_TROOP, troopsTID }, { VAR_BATTLE_DETAIL_TYPE, detailType } });
            SendActionList(session, battle);
            session.SendCommand(PacketCommandID.PCCOMMANDID_GC_READY_BATTLE);
            return battle;
        }

        // The turn order: both sides' living fighters by position, the player's first.
        private static List<Fighter> TurnOrder(Battle battle)
        {
            return battle.Fighters.Where(f => f.Hp > 0).OrderBy(f => f.Left ? 0 : 1).ThenBy(f => f.Position).ToList();
        }

        private void SendActionList(Session session, Battle battle)
        {
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_ACTIONLIST_VAR2, output =>
            {
                foreach (Fighter f in TurnOrder(battle))
                {
                    output.WriteVariant64(f.Id);
                    output.WriteVariant64(0);
                }
            });
        }

        /// <summary>A fighter's commander with its force: the player's in the player's nation, the
        /// other side's in the client's other nation (dropped when the battle scene closes).</summary>
        private void SendFighterForce(Session session, Fighter f)
        {
            SortedDictionary<long, long> vars = new SortedDictionary<long, long> { { VAR_CUR_FORCE, f.Hp }, { VAR_MAX_FORCE, f.MaxHp },
                { VAR_CMD_LEVEL, f.Level }, { VAR_CMD_TID, f.Tid }, { VAR_CMD_UID, f.Id } };
            if (!f.Left)
                vars[VAR_CMD_NATION] = ENEMY_NATION;
            session.Connection.SendCategorized(session.Account.Aid, new VarDataPair { Var = (long)PlayerInfoVar.NATION_PAR1, Value = f.Left ? 1 : ENEMY_NATION },
                new VarDataPair { Var = (long)NationVar.COMMANDER_AID, Value = f.Id }, vars);
        }

        private static Fighter Current(Battle battle)
        {
            List<Fighter> order = TurnOrder(battle);
            return order.Count == 0 ? null : order[battle.Next % order.Count];
        }

        [Answers(PacketCommandID.PACKETNUM_BATTLE_CHANGE_BATTLE_ACT_ENDED)]
        void BattleActEnded(Session session, CInputBuffer request)
        {
            long order = request.ReadVarint64();
            Battle battle = session.Account.Battle;
            if (battle == null)
                return;
            if (order == 0)
            {
                Fighter first = Current(battle);
                if (first != null)
                    session.SendSerial(PacketCommandID.PCCOMMAND_GC_CHANGE_BATTLECHARACTER_BIN_VAR2, o => { o.WriteVariant64(first.Id); o.WriteVariant64(first.Tid); o.WriteVariant64(0); });
            }
            else if (!battle.Running)
            {
                battle.Running = true;
                Task.Run(() => Fight(session, battle));
            }
        }

        /// <summary>The fight: one turn after another until a side has fallen. Damage is the attacker's attack less half the target's defence.</summary>
        private void Fight(Session session, Battle battle)
        {
            int turnMs = int.Parse(m_settings.Get("BattleTurnMs", "1200"));
            int waitMs = int.Parse(m_settings.Get("BattleTurnWaitMs", "8000"));
            try
            {
                while (!battle.Decided && battle.Alive(true).Any() && battle.Alive(false).Any() && session.Account.Battle == battle)
                {
                    Fighter attacker = Current(battle);
                    session.SendSerial(PacketCommandID.PCCOMMAND_GC_CHANGE_BATTLECHARACTER_BIN_VAR2, o => { o.WriteVariant64(attacker.Id); o.WriteVariant64(attacker.Tid); o.WriteVariant64(0); });
                    Fighter target = battle.Alive(!attacker.Left).OrderBy(f => f.Position).First();
                    if (attacker.Left && !battle.Auto)
                    {
                        battle.ChosenTarget = -1;
                        session.SendSerial(PacketCommandID.PCCOMMAND_GC_SELECTED_TARGET_AND_SKILLNUM_PAR2, o => { o.WriteVariant64(attacker.Id); o.WriteVariant64(target.Id); });
                        battle.Chosen.Wait(waitMs);
                        Fighter chosen = battle.Alive(false).FirstOrDefault(f => f.Id == battle.ChosenTarget);
                        if (chosen != null)
                            target = chosen;
                    }
                    long damage = Math.Max(1, attacker.Attack - target.Defence / 2);
                    target.Hp = Math.Max(0, target.Hp - damage);
                    long skill = ServerTables.Long(ServerTables.Row("Commander", attacker.Tid), "CMD_GET_SKILL_1");
                    byte[] body = new byte[64];
                    COutputBuffer attack = new COutputBuffer(body);
                    foreach (long v in new[] { attacker.Id, target.Id, skill, 1, damage, 1 })
                        attack.WriteVariant64(v);
                    session.Connection.SendCommandWithBody(new VariableStringPacket_Parameter { commandID = (long)PacketCommandID.PCCOMMAND_GC_ATTACK_STOPPED },
                        body.Take(attack.Length()).ToArray(), session.Account.Aid);
                    Console.WriteLine("game: turn " + attacker.Id + " hits " + target.Id + " for " + damage + ", " + target.Hp + " left");
                    SendFighterForce(session, target);
                    session.SendSerial(PacketCommandID.PCOMMANDID_GC_UPDATEHP_CMD_VAR2, o => { o.WriteVariant64(target.Id); o.WriteVariant64(target.Hp * 1000 / target.MaxHp); o.WriteVariant64(0); o.WriteVariant64(target.Hp); });
                    if (target.Hp == 0)
                        session.SendSerial(PacketCommandID.PCCOMMAND_GC_DELETED_TARGET_VAR3, o => { o.WriteVariant64(target.Id); o.WriteVariant64(target.OwnerAid); o.WriteVariant64(1000); });
                    battle.Next = (TurnOrder(battle).IndexOf(attacker) + 1);
                    Thread.Sleep(turnMs);
                }
                if (session.Account.Battle != battle)
                    return;
                bool won = battle.Alive(true).Any();
                if (battle.Decide != null)
                    won = battle.Decide(won);
                m_accounts.Update(() => session.Account.Battle = null);
                battle.OnEnd?.Invoke(session, battle, won);
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_BATTLE_END_VAR1, o => o.WriteVariant64(won ? 1 : 0));
            }
            catch (IOException)
            {
                // The client left.
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception e)
            {
                Console.WriteLine("game: battle of " + session.Account.CharacterName + " failed: " + e);
            }
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_TOGGLE_ENTRUST_BIN_VAR1)]
        void ToggleEntrust(Session session, CInputBuffer request)
        {
            bool auto = request.ReadVarint64() != 0;
            Battle battle = session.Account.Battle;
            if (battle != null)
            {
                battle.Auto = auto;
                if (auto)
                    battle.Chosen.Release();
            }
            // The client reads auto battle from the player's var 10124.
            m_accounts.Update(() => session.Account.PlayerVars[VAR_AUTO_BATTLE] = auto ? 1 : 0);
            SendPlayerVars(session);
            // AUTO_BATTLE_STATE: 0 control, 1 auto.
            session.SendSerial(PacketCommandID.PCCOMMAND_CS_BATTLE_AUTOMODE_BIN1, o => o.WriteVariant64(auto ? 1 : 0));
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_USE_SKILL_PAR2)]
        void UseSkill(Session session, CInputBuffer request)
        {
            long skill = request.ReadVarint64();
            long target = request.ReadVarint64();
            Battle battle = session.Account.Battle;
            long guildId = m_accounts.Read(() => session.Account.GuildId);
            // Two requests share this command: g1_32's guild skill (GuildManager.ActUseGuildSkill:
            // skill TID, the player's own guild id), answered in GameService.Guild.cs, and the
            // battle's (a target; turning auto on sends target 0, CSBattleObjectMgr.RequestChangeEntrust).
            if (battle == null && guildId > 0 && target == guildId)
            {
                UseGuildSkill(session, skill, guildId);
                return;
            }
            // Auto turned on before the battle exists (a battle's start): the battle reads auto from
            // var 10124, already set by TOGGLE_ENTRUST.
            if (battle == null || battle.ChosenTarget != -1)
                return;
            battle.ChosenTarget = target;
            battle.Chosen.Release();
        }
        #endregion

        #region Stages and the daily dungeon
        /// <summary>The weekday as the daily dungeon counts it (NAT_INIT_TYPE: Monday 1 .. Sunday 7).</summary>
        private static long Weekday()
        {
            int day = (int)DateTime.Now.DayOfWeek;
            return day == 0 ? 7 : day;
        }

        [OnLoad(10)]
        void LoadStages(Session session)
        {
            Account account = session.Account;
            // The event gold (added to gold for every price check) and the orders the stages cost, full at first.
            m_accounts.Update(() =>
            {
                if (!account.PlayerVars.ContainsKey(VAR_NAME.VARNAME_gold_event))
                    account.PlayerVars[VAR_NAME.VARNAME_gold_event] = 0;
                if (!account.PlayerVars.ContainsKey(VAR_NAME.VARNAME_curOrder))
                    account.PlayerVars[VAR_NAME.VARNAME_curOrder] = ServerTables.Long(ServerTables.Row("PExp", account.PlayerVars.TryGetValue(AccountStore.PLAYER_LEVEL_VAR, out long lv) ? lv : 1), "PEXP_MAX_ORDER");
            });
            SendPlayerVars(session);
            bool madeSquads = m_accounts.Read(() => account.Objects((long)NationVar.FORMTAION_AID).Count > 0);
            if (!madeSquads)
            {
                // The first squad of the main group, selected, with the first three commanders on the front row's middle.
                m_accounts.Update(() =>
                {
                    List<long> cmds = account.Objects((long)NationVar.COMMANDER_AID).Keys.Take(3).ToList();
                    for (long i = 1; i <= 3; ++i)
                    {
                        SortedDictionary<long, long> squad = new SortedDictionary<long, long> { { VAR_SQUAD_TID, MAIN_SQUAD_GID + i }, { VAR_SQUAD_SELECTED, i == 1 ? 1 : 0 } };
                        for (int p = 0; p < 12; ++p)
                            squad[VAR_SQUAD_POS_FIRST + p] = i == 1 && p >= 3 && p - 3 < cmds.Count ? cmds[p - 3] : 0;
                        account.Objects((long)NationVar.FORMTAION_AID)[MAIN_SQUAD_GID + i] = squad;
                    }
                });
                foreach (var squad in m_accounts.Read(() => account.Objects((long)NationVar.FORMTAION_AID).ToList()))
                    session.SendNationObject((long)NationVar.FORMTAION_AID, squad.Key, new SortedDictionary<long, long>(squad.Value));
            }
            foreach (Dictionary<string, string> nation in ServerTables.Rows("Nation"))
            {
                long tid = ServerTables.Long(nation, "NAT_TID");
                if (tid > 0)
                    SendNation(session, tid);
            }
            foreach (KeyValuePair<long, long> troop in m_accounts.Read(() => account.ClearedTroops.ToList()))
                SendClearedTroop(session, troop.Key, troop.Value);
            foreach (long troop in OpenStageTroops(account))
                SendOpenTroop(session, troop);
        }

        /// <summary>
        /// The stages' troops (of NAT_TYPE 1 nations) the player may fight but hasn't beaten: the
        /// first troop of a stage that needs none before it (NAT_REQ_SPAWN 0) or whose needed stage's
        /// troops are all beaten, and the troop after a beaten one (TPOS_NEXT_TROOP).
        /// </summary>
        private List<long> OpenStageTroops(Account account)
        {
            HashSet<long> cleared = m_accounts.Read(() => new HashSet<long>(account.ClearedTroops.Keys));
            List<Dictionary<string, string>> troops = ServerTables.Rows("TroopsPosition").Where(t =>
                ServerTables.Long(ServerTables.Row("Nation", ServerTables.Long(t, "TPOS_NAT")), "NAT_TYPE") == 1).ToList();
            HashSet<long> nexts = new HashSet<long>(troops.Select(t => ServerTables.Long(t, "TPOS_NEXT_TROOP")));
            List<long> open = new List<long>();
            foreach (Dictionary<string, string> troop in troops)
            {
                long tid = ServerTables.Long(troop, "TPOS_TID");
                if (cleared.Contains(tid))
                    continue;
                bool afterBeaten = troops.Any(t => ServerTables.Long(t, "TPOS_NEXT_TROOP") == tid && cleared.Contains(ServerTables.Long(t, "TPOS_TID")));
                long required = ServerTables.Long(ServerTables.Row("Nation", ServerTables.Long(troop, "TPOS_NAT")), "NAT_REQ_SPAWN");
                bool firstOpen = !nexts.Contains(tid) && (required == 0
                    || troops.Where(t => ServerTables.Long(t, "TPOS_NAT") == required).All(t => cleared.Contains(ServerTables.Long(t, "TPOS_TID"))));
                if (afterBeaten || firstOpen)
                    open.Add(tid);
            }
            return open;
        }

        private void SendOpenTroop(Session session, long troopTID)
        {
            long nationTID = ServerTables.Long(ServerTables.Row("TroopsPosition", troopTID), "TPOS_NAT");
            session.Connection.SendCategorized(session.Account.Aid, new VarDataPair { Var = (long)PlayerInfoVar.NATION_PAR1, Value = nationTID },
                new VarDataPair { Var = (long)NationVar.TROOPSPOS_AID, Value = troopTID }, new SortedDictionary<long, long> { { VAR_TROOP_TID, troopTID }, { VAR_TROOP_CLEAR, 0 }, { VAR_TROOP_STARS, 0 } });
        }

        private void SendNation(Session session, long nationTID)
        {
            long entries = m_accounts.Read(() =>
            {
                long count;
                return session.Account.DungeonEntriesDay == DateTime.Today.Ticks && session.Account.DungeonEntries.TryGetValue(nationTID, out count) ? count : 0;
            });
            SortedDictionary<long, long> vars = new SortedDictionary<long, long> { { VAR_NATION_ENTRIES, entries } };
            // A stage is cleared once its last troop (TPOS_IS_LAST_POS) is beaten.
            if (ServerTables.Long(ServerTables.Row("Nation", nationTID), "NAT_TYPE") == 1)
            {
                HashSet<long> cleared = m_accounts.Read(() => new HashSet<long>(session.Account.ClearedTroops.Keys));
                vars[VAR_NATION_CLEARED] = ServerTables.Rows("TroopsPosition").Any(t => ServerTables.Long(t, "TPOS_NAT") == nationTID
                    && ServerTables.Long(t, "TPOS_IS_LAST_POS") == 1 && cleared.Contains(ServerTables.Long(t, "TPOS_TID"))) ? 1 : 0;
            }
            // The nation's own vars come under the second key IMPERIAL_COMMANDER_TYPE.
            session.Connection.SendCategorized(session.Account.Aid, new VarDataPair { Var = (long)PlayerInfoVar.NATION_PAR1, Value = nationTID },
                new VarDataPair { Var = (long)NationVar.IMPERIAL_COMMANDER_TYPE, Value = 0 }, vars);
        }

        private void SendClearedTroop(Session session, long troopTID, long stars)
        {
            long nationTID = ServerTables.Long(ServerTables.Row("TroopsPosition", troopTID), "TPOS_NAT");
            session.Connection.SendCategorized(session.Account.Aid, new VarDataPair { Var = (long)PlayerInfoVar.NATION_PAR1, Value = nationTID },
                new VarDataPair { Var = (long)NationVar.TROOPSPOS_AID, Value = troopTID }, new SortedDictionary<long, long> { { VAR_TROOP_TID, troopTID }, { VAR_TROOP_CLEAR, 1 }, { VAR_TROOP_STARS, stars } });
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_CONFIRM_CMDPOS_BIN_VAR3)]
        void ConfirmCommanderPosition(Session session, CInputBuffer request)
        {
            long slot = request.ReadVarint64();
            long cmdUID = request.ReadVarint64();
            long squadTID = request.ReadVarint64();
            Account account = session.Account;
            SortedDictionary<long, long> sent = null;
            m_accounts.Update(() =>
            {
                SortedDictionary<long, long> squad;
                if ((slot != -1 && (slot < 1 || slot > 12)) || !account.Objects((long)NationVar.FORMTAION_AID).TryGetValue(squadTID, out squad))
                    return;
                if (cmdUID > 0 && !account.Objects((long)NationVar.COMMANDER_AID).ContainsKey(cmdUID))
                    return;
                // A new commander on an empty place needs one of the level's free (CSPlayer.GetMaxSquadCount).
                List<long> placed = Enumerable.Range(0, 12).Select(p => squad.TryGetValue(VAR_SQUAD_POS_FIRST + p, out long uid) ? uid : 0).Where(uid => uid > 0).ToList();
                bool emptyPlace = slot > 0 && !(squad.TryGetValue(VAR_SQUAD_POS_FIRST + slot - 1, out long held) && held > 0);
                if (emptyPlace && cmdUID > 0 && !placed.Contains(cmdUID) && placed.Count >= MaxSquadCount(account))
                    return;
                // A commander stands in one place only.
                for (int p = 0; p < 12; ++p)
                {
                    if (cmdUID > 0 && squad.TryGetValue(VAR_SQUAD_POS_FIRST + p, out long there) && there == cmdUID)
                        squad[VAR_SQUAD_POS_FIRST + p] = 0;
                }
                if (slot > 0)
                    squad[VAR_SQUAD_POS_FIRST + slot - 1] = cmdUID;
                sent = new SortedDictionary<long, long>(squad);
            });
            SendSquadPositions(session, squadTID, sent);
        }

        [Answers(PacketCommandID.PCCOMMAND_CG_ACK_CLEAR_ALLCMDPOS_VAR1)]
        void ClearCommanderPositions(Session session, CInputBuffer request)
        {
            long squadTID = request.ReadVarint64();
            SortedDictionary<long, long> sent = null;
            m_accounts.Update(() =>
            {
                SortedDictionary<long, long> squad;
                if (!session.Account.Objects((long)NationVar.FORMTAION_AID).TryGetValue(squadTID, out squad))
                    return;
                for (int p = 0; p < 12; ++p)
                    squad[VAR_SQUAD_POS_FIRST + p] = 0;
                sent = new SortedDictionary<long, long>(squad);
            });
            SendSquadPositions(session, squadTID, sent);
        }

        private static long MaxSquadCount(Account account)
        {
            long level = account.PlayerVars.TryGetValue(AccountStore.PLAYER_LEVEL_VAR, out long lv) ? lv : 1;
            return level >= CSReadOnly.DEF_CMD_SQUAD_SLOT_6_OPEN_LEVEL ? 6 : level >= CSReadOnly.DEF_CMD_SQUAD_SLOT_5_OPEN_LEVEL ? 5
                : level >= CSReadOnly.DEF_CMD_SQUAD_SLOT_4_OPEN_LEVEL ? 4 : 3;
        }

        /// <summary>The squad as it is now (when it changed), then the ack that the squad windows refresh on.</summary>
        private static void SendSquadPositions(Session session, long squadTID, SortedDictionary<long, long> squad)
        {
            if (squad != null)
                session.SendNationObject((long)NationVar.FORMTAION_AID, squadTID, squad);
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_CONFIRM_CMDPOS_BIN_VAR0);
        }

        [Answers(PacketCommandID.CMD_C2GPSTART_WAR)]
        void StartWar(Session session, CInputBuffer request)
        {
            long nationTID = request.ReadVarint64();
            long troopsTID = request.ReadVarint64();
            request.ReadVarint64();
            long dungeonTID = request.ReadVarint64();
            Dictionary<string, string> troop = ServerTables.Row("TroopsPosition", troopsTID);
            if (troop == null || ServerTables.Long(troop, "TPOS_NAT") != nationTID)
            {
                Console.WriteLine("game: no troop " + troopsTID + " in nation " + nationTID);
                return;
            }
            long nationType = ServerTables.Long(ServerTables.Row("Nation", nationTID), "NAT_TYPE");
            // The stages are fought by g10_5's squad group, the others by g27_1's.
            List<Fighter> left = FightersOfSquadGroup(session.Account, nationType == 1 ? STAGE_SQUAD_GID : MAIN_SQUAD_GID, true);
            if (left.Count == 0)
            {
                Console.WriteLine("game: " + session.Account.CharacterName + " has no commander placed");
                return;
            }
            // The troop fought now, the player's PLAYER_TROOP_POSID_TID.
            m_accounts.Update(() => session.Account.PlayerVars[(long)ePlayerData.PLAYER_TROOP_POSID_TID] = troopsTID);
            SendPlayerVars(session);
            bool daily = nationType == 4;
            if (daily)
            {
                m_accounts.Update(() =>
                {
                    Account a = session.Account;
                    if (a.DungeonEntriesDay != DateTime.Today.Ticks)
                    {
                        a.DungeonEntries.Clear();
                        a.DungeonEntriesDay = DateTime.Today.Ticks;
                    }
                    // Only the first troop of a run counts as an entry.
                    if (ServerTables.Rows("TroopsPosition").FirstOrDefault(r => ServerTables.Long(r, "TPOS_NAT") == nationTID) == troop)
                        a.DungeonEntries[nationTID] = (a.DungeonEntries.TryGetValue(nationTID, out long n) ? n : 0) + 1;
                });
                SendNation(session, nationTID);
            }
            Battle battle = StartBattle(session, left, FightersOfTroop(troopsTID, 900000 + session.Account.Aid), RunDetailType(dungeonTID, nationTID), troopsTID,
                PrivateDungeonRun(session, dungeonTID, nationTID, troopsTID, TroopBattleEnded));
            battle.NationTID = nationTID;
        }

        /// <summary>A troop's battle has ended: a win clears it (stars by the fighters left standing) and pays TPOS_EXP and TPOS_SILVER.</summary>
        private void TroopBattleEnded(Session session, Battle battle, bool won)
        {
            Dictionary<string, string> troop = ServerTables.Row("TroopsPosition", battle.TroopsTID);
            long exp = won ? ServerTables.Long(troop, "TPOS_EXP") : 0;
            long silver = won ? ServerTables.Long(troop, "TPOS_SILVER") : 0;
            // The result carries one item (its UID and count): the first of the troop's drops.
            long itemUID = 0, itemCount = 0;
            if (won)
            {
                long stars = Math.Max(1, 3 - battle.Fighters.Count(f => f.Left && f.Hp == 0));
                m_accounts.Update(() => session.Account.ClearedTroops[battle.TroopsTID] = Math.Max(stars, session.Account.ClearedTroops.TryGetValue(battle.TroopsTID, out long had) ? had : 0));
                SendClearedTroop(session, battle.TroopsTID, stars);
                SendNation(session, ServerTables.Long(troop, "TPOS_NAT"));
                foreach (long open in OpenStageTroops(session.Account))
                    SendOpenTroop(session, open);
                KeyValuePair<long, long> drop = RollDrops(battle.TroopsTID).FirstOrDefault();
                if (drop.Key > 0)
                {
                    itemUID = GiveItem(session, drop.Key, drop.Value).First();
                    itemCount = drop.Value;
                }
            }
            GiveRewards(session, exp, silver);
            GiveCommanderExp(session, battle.Fighters.Where(f => f.Left && f.OwnerAid == session.Account.Aid).Select(f => f.Id), exp);
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_BATTLE_RESULT_BIN_VAR8, o =>
            {
                foreach (long v in new long[] { battle.DetailType, 0, won ? 1 : 0, exp, exp, silver, itemUID, itemCount })
                    o.WriteVariant64(v);
            });
        }

        /// <summary>Adds exp to the commanders (CMDEXP), levelling them up by the Exp table of their grade, and sends them.</summary>
        private void GiveCommanderExp(Session session, IEnumerable<long> uids, long exp)
        {
            List<KeyValuePair<long, SortedDictionary<long, long>>> sent = new List<KeyValuePair<long, SortedDictionary<long, long>>>();
            m_accounts.Update(() =>
            {
                foreach (long uid in uids)
                {
                    if (exp <= 0 || !session.Account.Objects((long)NationVar.COMMANDER_AID).TryGetValue(uid, out SortedDictionary<long, long> cmd))
                        continue;
                    long grade = cmd.TryGetValue((long)ENUMLIST.CMD_EVOLUTION, out long g) ? g : 1;
                    long level = cmd.TryGetValue((long)ENUMLIST.Lv, out long l) ? l : 1;
                    long have = (cmd.TryGetValue((long)ENUMLIST.CMDEXP, out long e) ? e : 0) + exp;
                    long need;
                    while ((need = ExpToNextLevel(grade, level)) > 0 && have >= need && ServerTables.Row("Exp", level + 1) != null)
                    {
                        have -= need;
                        level++;
                    }
                    cmd[(long)ENUMLIST.Lv] = level;
                    cmd[(long)ENUMLIST.CMDEXP] = have;
                    cmd[(long)ENUMLIST.CMDREQ_EXP] = ExpToNextLevel(grade, level);
                    sent.Add(new KeyValuePair<long, SortedDictionary<long, long>>(uid, new SortedDictionary<long, long>(cmd)));
                }
            });
            foreach (KeyValuePair<long, SortedDictionary<long, long>> cmd in sent)
                session.SendNationObject((long)NationVar.COMMANDER_AID, cmd.Key, cmd.Value);
        }

        private static readonly Random s_dropRandom = new Random();

        private static bool Rolls(long percent)
        {
            lock (s_dropRandom)
                return percent > 0 && s_dropRandom.Next(100) < percent;
        }

        // One column of a name pattern picked by its rate (index 0 for "<name>1"); -1 when all rates are 0.
        private static int PickByRate(Dictionary<string, string> row, string[] columns)
        {
            long total = columns.Sum(c => Math.Max(0, ServerTables.Long(row, c)));
            if (total <= 0)
                return -1;
            long roll;
            lock (s_dropRandom)
                roll = s_dropRandom.NextInt64(total);
            for (int i = 0; i < columns.Length; ++i)
            {
                roll -= Math.Max(0, ServerTables.Long(row, columns[i]));
                if (roll < 0)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// A won troop's drops (item TID, count), as g10_5 lists them (CSG10_5.GetDropItemList): the
        /// troop's own TPOS_DROPITEM_1..3 (TPOS_DROPITEM_PRO_n percent, TPOS_DROPITEM_COUNT_n), then its
        /// ItemDrop row (TPOS_DROPITEM): a piece of gear at ITEM_DROP_EQUIPMENT_RATE percent, its slot,
        /// grade and rarity picked by their rates (an Item row of that ITEM_TYPE, ITEM_GRADE and
        /// ITEM_RARITY), and the consumables and ingredients at their rates.
        /// </summary>
        private static List<KeyValuePair<long, long>> RollDrops(long troopsTID)
        {
            Dictionary<string, string> troop = ServerTables.Row("TroopsPosition", troopsTID);
            List<KeyValuePair<long, long>> drops = new List<KeyValuePair<long, long>>();
            for (int i = 1; i <= 3; ++i)
            {
                long tid = ServerTables.Long(troop, "TPOS_DROPITEM_" + i);
                if (tid > 0 && Rolls(ServerTables.Long(troop, "TPOS_DROPITEM_PRO_" + i)))
                    drops.Add(new KeyValuePair<long, long>(tid, Math.Max(1, ServerTables.Long(troop, "TPOS_DROPITEM_COUNT_" + i))));
            }
            Dictionary<string, string> row = ServerTables.Row("ItemDrop", ServerTables.Long(troop, "TPOS_DROPITEM"));
            if (row == null)
                return drops;
            if (Rolls(ServerTables.Long(row, "ITEM_DROP_EQUIPMENT_RATE")))
            {
                // The slots in ItemType's order (weapon 1, shield 2, animal 3, cloak 4, accessory 5, helmet 6); the Item table's type is ten times that.
                int slot = PickByRate(row, new[] { "WEAPON", "ARMOR", "SHOES", "CLOAK", "ACCESS", "HELMET" }.Select(c => "ITEM_DROP_" + c + "_RATE").ToArray());
                int grade = PickByRate(row, Enumerable.Range(1, 6).Select(g => "ITEM_DROP_GRADE_" + g).ToArray());
                int rarity = PickByRate(row, new[] { "NORMAL", "HIGH", "RARE", "HEROIC", "LEGEND" }.Select(r => "ITEM_DROP_RARITY_" + r).ToArray());
                Dictionary<string, string> item = ServerTables.Rows("Item").FirstOrDefault(r => ServerTables.Long(r, "ITEM_TYPE") == (slot + 1) * 10
                    && ServerTables.Long(r, "ITEM_GRADE") == grade + 1 && ServerTables.Long(r, "ITEM_RARITY") == rarity + 1);
                if (slot >= 0 && item != null)
                    drops.Add(new KeyValuePair<long, long>(ServerTables.Long(item, "ITEM_TID"), 1));
            }
            for (int i = 1; i <= 3; ++i)
            {
                long tid = ServerTables.Long(row, "ITEM_DROP_CONSUMABLE_" + i);
                if (tid > 0 && Rolls(ServerTables.Long(row, "ITEM_DROP_CONSUMABLE_RATE_" + i)))
                    drops.Add(new KeyValuePair<long, long>(tid, Math.Max(1, ServerTables.Long(row, "ITEM_DROP_CONSUMABLE_COUNT_" + i))));
            }
            for (int i = 1; i <= 7; ++i)
            {
                long tid = ServerTables.Long(row, "ITEM_DROP_INGREDIENT_" + i);
                if (tid > 0 && Rolls(ServerTables.Long(row, "ITEM_DROP_INGREDIENT_RATE_" + i)))
                    drops.Add(new KeyValuePair<long, long>(tid, Math.Max(1, ServerTables.Long(row, "ITEM_DROP_INGREDIENT_COUNT_MAX_" + i))));
            }
            return drops;
        }

        /// <summary>Adds exp (levels up by PExp's PEXP_REQ) and silver to the player, and sends the player's vars again.</summary>
        private void GiveRewards(Session session, long exp, long silver)
        {
            m_accounts.Update(() =>
            {
                SortedDictionary<long, long> vars = session.Account.PlayerVars;
                long level = vars.TryGetValue(AccountStore.PLAYER_LEVEL_VAR, out long l) ? l : 1;
                long have = (vars.TryGetValue(VAR_PLAYER_EXP, out long e) ? e : 0) + exp;
                long need;
                while ((need = ServerTables.Long(ServerTables.Row("PExp", level), "PEXP_REQ")) > 0 && have >= need && ServerTables.Row("PExp", level + 1) != null)
                {
                    have -= need;
                    level++;
                }
                vars[AccountStore.PLAYER_LEVEL_VAR] = level;
                vars[VAR_PLAYER_EXP] = have;
                vars[VAR_NAME.VARNAME_silver] = (vars.TryGetValue(VAR_NAME.VARNAME_silver, out long s) ? s : 0) + silver;
            });
            SendPlayerVars(session);
        }

        /// <summary>
        /// The sweep (g10_17): count runs of a beaten troop, each taking a sweep ticket and the
        /// troop's TPOS_NEED_ORDER orders, as CSG10_17.OnClickSweepBtn checks; each run pays the
        /// troop's exp and silver and rolls its drops. A troop not beaten, too few tickets or orders:
        /// no run.
        /// </summary>
        [Answers(PacketCommandID.PCCOMMAND_CG_REQ_GOTOWAR_USING_ITEM_VAR3)]
        void Sweep(Session session, CInputBuffer request)
        {
            request.ReadVarint64();
            long troopsTID = request.ReadVarint64();
            long count = Math.Max(0, Math.Min(10, request.ReadVarint64()));
            Dictionary<string, string> troop = ServerTables.Row("TroopsPosition", troopsTID);
            long exp = ServerTables.Long(troop, "TPOS_EXP"), silver = ServerTables.Long(troop, "TPOS_SILVER");
            long orders = ServerTables.Long(troop, "TPOS_NEED_ORDER") * count;
            Account account = session.Account;
            KeyValuePair<long, SortedDictionary<long, long>> ticket = default;
            bool deleted = false;
            m_accounts.Update(() =>
            {
                ticket = account.Objects((long)NationVar.ITEM_AID).FirstOrDefault(i => i.Value[(long)ItemEnum.ItemComponent_TID] == SWEEP_ITEM_TID);
                long have = ticket.Value == null ? 0 : ticket.Value[ITEM_AMOUNT_VAR];
                long order = account.PlayerVars.TryGetValue(VAR_NAME.VARNAME_curOrder, out long o) ? o : 0;
                if (!account.ClearedTroops.ContainsKey(troopsTID) || have < count || order < orders)
                {
                    count = 0;
                    return;
                }
                account.PlayerVars[VAR_NAME.VARNAME_curOrder] = order - orders;
                ticket.Value[ITEM_AMOUNT_VAR] = have - count;
                if (have == count)
                {
                    account.Objects((long)NationVar.ITEM_AID).Remove(ticket.Key);
                    deleted = true;
                }
            });
            if (count > 0 && deleted)
                session.SendSerial(PacketCommandID.PCCOMMAND_GC_DELETED_ITEM_BIN_VAR2, o => o.WriteVariant64(ticket.Key));
            else if (count > 0)
                session.SendNationObject((long)NationVar.ITEM_AID, ticket.Key, new SortedDictionary<long, long>(ticket.Value));
            // Each run's drops as SweepResult reads them: type 2 (item), TID, amount, UID.
            List<List<long[]>> runs = new List<List<long[]>>();
            for (long run = 0; run < count; ++run)
                runs.Add(RollDrops(troopsTID).Select(d => new long[] { 2, d.Key, d.Value, GiveItem(session, d.Key, d.Value).First() }).ToList());
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_USE_ITEMCMD_CHANGE_IDLE_STATUS_VAR1, o =>
            {
                o.WriteVariant64(count);
                foreach (List<long[]> drops in runs)
                {
                    o.WriteVariant64(drops.Count);
                    foreach (long v in drops.SelectMany(d => d))
                        o.WriteVariant64(v);
                }
            });
            GiveRewards(session, exp * count, silver * count);
            // The squad the troop is fought by (as the battle would) gets the commanders' exp.
            long group = ServerTables.Long(ServerTables.Row("Nation", ServerTables.Long(troop, "TPOS_NAT")), "NAT_TYPE") == 1 ? STAGE_SQUAD_GID : MAIN_SQUAD_GID;
            GiveCommanderExp(session, FightersOfSquadGroup(account, group, true).Select(f => f.Id), exp * count);
            session.SendSerial(PacketCommandID.PCCOMMAND_GC_ACK_GOTOWAR_USING_ITEM_VAR1, o => o.WriteVariant64(count));
        }
        #endregion
    }
}
