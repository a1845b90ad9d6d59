/*
 * Runs the mail-writing popup g2_8. It registers handlers for the popup's title, receiver field
 * and captions, and records from OnMsg2 whether the mail goes to a player or through the
 * guild-master route. When sending, it checks the recipient, filters the body through the ban-word
 * list and asks the game connector to send. The stored send type is the state shared by the send
 * button, the receiver field handler and the receiver caption, and each of them branches on it.
 * Both the send and the back button remove the popup through the prefab manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// 편지관련 팝업 보내기
/// </summary>
public class CSG2_8 : UIManager2
{
    /// <summary>
    /// The chosen mail route, cast from the message value in OnMsg2. Only BASIC_PLAYER and
    /// GUILD_MASTER have branches in this class.
    /// </summary>
    CSEnum.MAIL.SEND_TYPE m_SendType;

	// Use this for initialization
	//----------------------------------------------------------------------
	public CSG2_8()
	{
	}
	protected override void OnDestroy()
	{
        Release();		// Memory 해재
	}
	protected override void InitUIManager()
	{
		// Handlers are keyed by control name. All of them report StringName text except the
		// receiver handler, which reports None and only toggles whether the field can be used.
		SpecialControlHandler.Add("g2_8_0_0_1_Title", Onxxx_g2_8_0_0_1_Title);           // Title 이름

		SpecialControlHandler.Add("g2_8_1_2_Receiver", Onxxx_g2_8_1_2_Receiver);         // [수신발신자]
		SpecialControlHandler.Add("g2_8_1_2_0_Label", Onxxx_g2_8_1_2_0_Label);         // [수신자]
		SpecialControlHandler.Add("g2_8_1_2_1_Label", Onxxx_g2_8_1_2_1_Label);         // [[편지제목]]
		SpecialControlHandler.Add("g2_8_1_4_0_Label", Onxxx_g2_8_1_4_0_Label);         // 보내기 버튼

		SpecialControlHandler.Add("g2_8_1_5_Charge", Onxxx_g2_8_1_5_Charge);         // 편지보내기의 과금액

		
		// 버튼에 대한 응답을 해준다.
		InitButtonHandler();
	}

	// Root Object안의 Button에 대한 응답을 실행한다.
	// 추가로 Directory를 붙여서 관리를 원활하고 구분되도록 한다.
	//----------------------------------------------------------------------
	protected void InitButtonHandler()
	{
        EventButtonAdder("g2_8_1_4_SendMailBtn", "OnClick_g2_8_1_4_SendMailBtn");            //보내기 버튼
		EventButtonAdder("g2_8_0_0_3_BackBtn", "OnClick_g2_8_0_0_3_BackBtn");                //뒤로가기          
	}

	//----------------------------------------------------------------------
	public override void OnMsg2( string uiObjectName, UIMessage msgID
								, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		// The raw long is cast with no range check. A value matching neither handled member makes
		// every switch here do nothing, so a send click would skip both the checks and the send
		// call but still delete the popup.
		m_SendType = (CSEnum.MAIL.SEND_TYPE)VarKeyValue;

		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}


	// g2_8_1_4_SendMailBtn 확인버튼 클릭
	private void OnClick_g2_8_1_4_SendMailBtn()
	{
		// Both fields are read when the button is clicked. They hold whatever the user typed, or
		// what the reply flow in CSG2_9 filled in.
		UIInput input_receiver = FindGameObject("g2_8_1_2_Receiver").GetComponent<UIInput>();
		UIInput input_input = FindGameObject("g2_8_1_1_Input").GetComponent<UIInput>();

		string receiver = input_receiver.value;

		switch (m_SendType)
		{
			case CSEnum.MAIL.SEND_TYPE.BASIC_PLAYER:
				{
					// A null or empty recipient shows a warning and returns before anything is
					// sent, leaving the popup open.
					if (string.IsNullOrEmpty(receiver) == true)
					{
						MsgSystem2.Instance.OnMessage("SYS_MAIL_WARN_RECEIVE_USER");
						return;
					}

					// The self-mail check ignores case: "PlayerOne" typed against the player's own
					// name "playerone" lowers both to "playerone", so the send is refused.
					CSUsersInfo.USER_INFO myUserInfo = CSUsersInfo.Instance.GetUserInfo(CSPlayer.Instance.GetMyAID());
					if (receiver.ToLower().Equals(myUserInfo.PlayerName.ToLower()) == true)
					{
						MsgSystem2.Instance.OnMessage("SYS_MAIL_WARN_NO_SELFMAIL");
						return;
					}
				}
				break;
			case CSEnum.MAIL.SEND_TYPE.GUILD_MASTER:
				// The guild-master route ignores the receiver field and always sends to the fixed
				// name "system". The receiver handler also turns off the field's collider for this
				// route.
				receiver = "system";
				break;
		}

		// Only the body goes through the ban-word filter; the receiver name is passed unfiltered.
		string mailContent = CSBanString.Instance.GetFiltedContainingBanChatField(input_input.value);

        // Set Data
		long[] cmdParam = new long[3];
		for (int i = 0,  cnt = CSMailManager.Instance.CmdAttatchedList.Count; i < cnt; i++)
		{
			cmdParam[i] = CSMailManager.Instance.CmdAttatchedList[i];
		}

		long[] itemParam = new long[3];
		for (int i = 0, cnt = CSMailManager.Instance.ItemAttatchedList.Count; i < cnt; i++)
		{
			itemParam[i] = CSMailManager.Instance.ItemAttatchedList[i];
		}

        switch (m_SendType)
        {
            case CSEnum.MAIL.SEND_TYPE.BASIC_PLAYER:
				// Each route maps to the matching LanvoTra.MailType and sends the filtered body.
				CSGameConnector.Instance.SendMail(receiver, LanvoTra.MailType.BASIC_PLAYER, mailContent);
				break;
            case CSEnum.MAIL.SEND_TYPE.GUILD_MASTER:
				CSGameConnector.Instance.SendMail(receiver, LanvoTra.MailType.GUILD_MASTER, mailContent);
                break;
        }

		// The popup is deleted right after the send request is issued, without waiting for any
		// answer.
		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_8");
	}
	private void OnClick_g2_8_0_0_3_BackBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_8");
	}

	// g2_8_0_0_1_Title [편지쓰기] 선물보내기
	private string Onxxx_g2_8_0_0_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_8__1");
	}
	// g2_8_1_2_Receiver [수신발신자]
	private string Onxxx_g2_8_1_2_Receiver(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		// Returns empty text with None. The only effect is on the receiver object: its box
		// collider is enabled for player mail and disabled for guild-master mail, so it stops
		// taking clicks on the fixed-recipient route.
		resultType = ScriptNameType.None;

		switch (m_SendType)
		{
			case CSEnum.MAIL.SEND_TYPE.BASIC_PLAYER:
				{
					TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, true);
				}
				break;
			case CSEnum.MAIL.SEND_TYPE.GUILD_MASTER:
				{
					TSingleton<CSUtilManager>.Instance.SetBoxColliderState(cgo, false);
				}
				break;
		}

		return string.Empty; 
	}

	// g2_8_1_2_0_Label [수신자]
	private string Onxxx_g2_8_1_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;
		// The caption differs by route; any other send type gets an empty string.
		switch (m_SendType)
		{
			case CSEnum.MAIL.SEND_TYPE.BASIC_PLAYER:
				result = CSUtils.GetLocalString("CSG2_8__2");
				break;
			case CSEnum.MAIL.SEND_TYPE.GUILD_MASTER:
				result = CSUtils.GetLocalString("CSG2_8__3");
				break;
		}
		
		return result; 
	}
	// g2_8_1_2_1_Label [[편지제목]]
	private string Onxxx_g2_8_1_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_8__4");
	}

	// g2_8_1_4_0_Label 보내기 버튼
	private string Onxxx_g2_8_1_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_8__5");
	}

	private string Onxxx_g2_8_1_5_Charge(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string cost = CSUtils.GetLocalString("CSG2_8__6");

		// The mail count is player data read with the fixed key 10072. Only a value of zero or
		// more produces a fee.
		long mailCount = CSPlayer.Instance.GetPlayerData(0, 10072);

		long sendCash = 0;
		if (mailCount >= 0)
		{
			// The fee grows in a straight line: 0 gives 50, and 2 gives 200*2+50 = 450. A negative
			// count leaves the fee at 0.
			sendCash = 200 * mailCount + 50;
		}

		// String concatenation appends the number to the localized prefix, e.g. the prefix
		// followed by "450".
		cost += sendCash;

		return cost;
	}
}
