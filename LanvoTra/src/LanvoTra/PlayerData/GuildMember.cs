/*
 * Wraps a guild member's numeric variables, inherited from InventoryBase, and turns selected guild
 * variables into typed answers: duty rank comparisons, whether the member is still pending, and
 * the guild-war apply state and role. Update hands each value to the base class. The member
 * introduction is a plain string kept apart from the variable store.
 */
using LanvoTra;

namespace LanvoTra.PlayerData
{
    public class GuildMember : InventoryBase
    {
        string _memberIntro;

        public GuildMember() : base()
        {

        }

        public override void Update(long Var, long Val, out bool IsNew)
        {
            base.Update(Var, Val, out IsNew);

            if (Var == (int)GuildVar.GUILD_Gwar_ApplyState)
            {
            }
        }

        public string MemberIntro
        {
            get { return _memberIntro; }
            set { _memberIntro = value; }
        }
        
        /// <summary>
        /// Lower GuildDuty values rank higher. The result is true only when duty is below both
        /// OtherDuty and GUILD_DUTY_MEMBER, so a plain member is never senior to anyone.
        /// </summary>
        public bool IsSenior(GuildDuty duty, GuildDuty OtherDuty)
        {
            return (duty < OtherDuty && duty < GuildDuty.GUILD_DUTY_MEMBER);
        }

        public bool IsPending()
        {
            GuildDuty mDuty = (GuildDuty)GetVarValue((int)GuildVar.GUILD_Duty);
            return (mDuty == GuildDuty.GUILD_DUTY_PENDING);
        }

        public GWAR_APPLY_STATE GetGWarState()
        {
            GWAR_APPLY_STATE state = GWAR_APPLY_STATE.GWAR_STATE_NOAPPLY;
            long val;

            this.GetData((int)GuildVar.GUILD_Gwar_ApplyState, out val);

            // Stored values 0, 1 and 2 map to the three apply states. Any other value, for example
            // 5, yields GWAR_STATE_MAX.
            switch (val)
            {
                case 0:
                    state = GWAR_APPLY_STATE.GWAR_STATE_NOAPPLY;
                    break;
                case 1:
                    state = GWAR_APPLY_STATE.GWAR_STATE_APPLY;
                    break;
                case 2:
                    state = GWAR_APPLY_STATE.GWAR_STATE_JOIN;
                    break;

                default:
                    state = GWAR_APPLY_STATE.GWAR_STATE_MAX;
                    break;
            }

            return state;
        }

        public GWAR_ROLE GetGuildMemberRole()
        {
            GWAR_ROLE mRole = GWAR_ROLE.GWAR_ROLE_RANDOM;
            long val;

            this.GetData((int)GuildVar.GUILD_Gwar_Role, out val);

            // Unknown values fall back to GWAR_ROLE_RANDOM, the same as 0. For example, 7 gives
            // RANDOM.
            switch (val)
            {
                case 0:
                    mRole = GWAR_ROLE.GWAR_ROLE_RANDOM;
                    break;
                case 1:
                    mRole = GWAR_ROLE.GWAR_ROLE_ATTACK;
                    break;
                case 2:
                    mRole = GWAR_ROLE.GWAR_ROLE_DEFENCE;
                    break;
                default:
                    mRole = GWAR_ROLE.GWAR_ROLE_RANDOM;
                    break;
            }  
            
            return mRole;      
        }
    }
}
