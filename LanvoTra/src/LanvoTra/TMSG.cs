using UnityEngine;

namespace LanvoTra
{
	/// <summary>
	/// Battle ³»ºÎ¿¡¼­ »ç¿ëÇÏ´Â ¸Þ½ÃÁö ÇüÅÂ
	/// </summary>
	
	public class TMSG
	{
		private TMSG_ID _tmsgID;
		
		/// <summary>
		/// Message kinds passed inside a battle; TMSGID_NONE is the last member, so new kinds
		/// belong before it to keep earlier values unchanged.
		/// </summary>
		public enum TMSG_ID{
			SKILLUSE_USE,				//½ºÅ³ »ç¿ë ¸Þ¨¼¼­
			SKILLUSE_USE_SECOND,		//¸¶¶÷¼ö ½ºÅ³ »ç¿ë
			SKILLUSE_ATTACKED,			//¹æ¾î ¸Þ½ÃÁö
			SKILLUSE_DEAD,			    //Á×¾ú´Ù.
			SKILLUSE_OtherSpriteEnter,  //´Ù¸¥ ½ºÇÁ¶óÀÌÆ®°¡ µé¾î¿Ô´Ù.
			SKILLUSE_MoveFirst,			//½ºÅ³·Î ÀÎÇÔ ¾Ö´Ï¸ÞÀÌ¼ÇÀÌ ¿Ï·á µÇ¾ú´Ù.
			SKILLUSE_MoveSecond,		//½ºÅ³·Î ÀÎÇÔ ¾Ö´Ï¸ÞÀÌ¼ÇÀÌ ¿Ï·á µÇ¾ú´Ù.
			SKILLUSE_AttackAni_Complete,//°ø°Ý ¾Ö´Ï¸ÞÀÌ¼ÇÀÌ ¿Ï·á µÇ¾ú´Ù.
			SKILLUSE_DeadDialog_Complete,//Á×´Â´Ù °ø°Ý ´ë»ç°¡ ³¡³µ´Ù.
			SKILLUSE_RequestNextAttack,//´ÙÀ½ °ø°ÝÀ» ¿äÃ»ÇÑ´Ù.
			SKILLUSE_DirectUseSkill,    //DirectGameObject °úÀÇ ½ºÅ³ »ç¿ë
			RESERVED_FUNCTIONS,			//°¡Á¤¹ý¿ø ¸Þ¨¼¼­
			TMSGID_NONE,		    	//¾øÀ½. N/A
		};

		/// <summary>
		/// Write-only; read the value back through GetID.
		/// </summary>
		public TMSG.TMSG_ID MsgID{
			set{_tmsgID = value;}
		}

		public TMSG_ID GetID() {
			return _tmsgID;
		}


	};

	/// <summary>
	/// Skill message carrying attacker, target, skill and outcome fields between battle objects.
	/// </summary>
	public class SkillUSE_TMSG : TMSG
	{

		//----------------------------------------
		//	   ½ºÅ³À» »ç¿ëÇÏ´Â CommandBoard ID  
		//----------------------------------------
		public long AttackerAID;
		
		//----------------------------------------
		//		 »ç¿ëÇÏ´Â CommandBoard ID  
		//----------------------------------------
		public long AttackerCMDID;
		
		//----------------------------------------
		//		   ½ºÅ³À» ´çÁ¢ ¹Þ´Â AID
		//----------------------------------------
		public long TargetAID;
		
		
		//----------------------------------------
		//		   ½ºÅ³À» ´çÁ¢ ¹Þ´Â CMD ID
		//----------------------------------------
		public long TargetCMDID;
		
		
		//----------------------------------------
		//		  ½ºÅ³ÀÇ ½ÇÁ¦ Å¸°Ù CMD ID
		//----------------------------------------
		public long RealTargetCMDID;
		
		//----------------------------------------
		//				½ºÅ³ÀÇ ¹øÈ£
		//----------------------------------------
		public int SkillID;
		
		//----------------------------------------
		//		¹æ¾î ¼º°ø/½ÇÆÐ ½û°¨ ½ºÅ³°ø°Ý ½ÇÆÐ
		//----------------------------------------
		public int intIsSucceed;
		
		/// <summary>
		/// The int flags here are plain ints, not bools, so callers compare against numbers.
		/// </summary>
		public int IsLastAction;
		
		public int IsSecondSkill;
		
		public int Amount;
		
		public int ReCounterDamage;
		
		public CSBattleObjectMgr.EnterBattleObjectType enterType;
		
		//----------------------------------------
		//		½ºÅ³ »ç¿ëÇÏ´Â °¡Àå Ã¹¹ø° CommandBoard
		// ¸¶¶÷¼ö½ºÅ³ ¶§¹®¿¡ »ý±è.
		//----------------------------------------
		public int FireSkillOrder;

		/// <summary>
		/// Every id and flag starts at zero and the entry type starts as Side.
		/// </summary>
		public SkillUSE_TMSG()
		{
			AttackerAID = 0;
			AttackerCMDID = 0;
			TargetAID = 0;
			TargetCMDID = 0;
			RealTargetCMDID = 0;
			SkillID = 0;
			intIsSucceed = 0;
			IsLastAction = 0;
			IsSecondSkill = 0;
			Amount = 0;
			ReCounterDamage = 0;
			enterType = CSBattleObjectMgr.EnterBattleObjectType.Side;
			FireSkillOrder = 0;
		}

		/// <summary>
		/// Field-by-field copy of another skill message; the base message id is not copied, so
		/// callers must set MsgID on the copy themselves.
		/// </summary>
		public SkillUSE_TMSG(SkillUSE_TMSG parent_Msg) 
		{
			AttackerAID = parent_Msg.AttackerAID; 
			AttackerCMDID = parent_Msg.AttackerCMDID; 
			TargetAID = parent_Msg.TargetAID; 
			TargetCMDID = parent_Msg.TargetCMDID; 
			RealTargetCMDID = parent_Msg.RealTargetCMDID; 
			SkillID = parent_Msg.SkillID; 
			intIsSucceed = parent_Msg.intIsSucceed; 
			IsLastAction = parent_Msg.IsLastAction; 
			IsSecondSkill = parent_Msg.IsSecondSkill; 
			Amount = parent_Msg.Amount; 
			ReCounterDamage = parent_Msg.ReCounterDamage; 
			enterType = parent_Msg.enterType;
			FireSkillOrder = parent_Msg.FireSkillOrder;
		}
	}
}	
