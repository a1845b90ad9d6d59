/*
 * Runs the mail-reading popup g2_9 for one mail record held by the mail manager. Its handlers fill
 * the title, sender, body, receive time and button captions from that record, and its buttons
 * delete the mail, collect attachments, reply or close. The delete button does two jobs: a mail
 * without attachments is deleted and the popup closed, while a mail with attachments has them
 * requested through TakeAllItemFromMail, which stops early when a slot limit is reached. Reply
 * reads the sender name shown in g2_9_1_2_0_Label, swaps this popup for the writing popup g2_8 and
 * fills in its receiver field. Mail of type 1 shows "GM" as sender and gets its reply button
 * disabled.
 */
using UnityEngine;
using System.Collections.Generic;




/// <summary>
/// 편지함관련 팝업
/// </summary>
public class CSG2_9 : UIManager2
{
	// Use this for initialization
	//----------------------------------------------------------------------
	public CSG2_9()
	{
	}
	protected override void OnDestroy()
	{
        
        Release();		// Memory 해재

	}

	protected override void InitUIManager()
	{
		// Most handlers look up the mail by the keyValue they are given; the title and the two
		// fixed captions ignore it.
		SpecialControlHandler.Add("g2_9_0_0_1_Title", Onxxx_g2_9_0_0_1_Title);		//편지확인
		SpecialControlHandler.Add("g2_9_1_4_0_Label", Onxxx_g2_9_1_4_0_Label);		//삭제 버튼.... {[첨부 있음->아이템받기][첨부 없음->삭제]}
		SpecialControlHandler.Add("g2_9_1_5_0_Label", Onxxx_g2_9_1_5_0_Label);		//답장하기 버튼.
		SpecialControlHandler.Add("g2_9_1_1_0_Label", Onxxx_g2_9_1_1_0_Label);		//보낸이 {[System, GM, xxx]}
		SpecialControlHandler.Add("g2_9_1_2_0_Label", Onxxx_g2_9_1_2_0_Label);		//편지 제목. {[heading 없음]}
		SpecialControlHandler.Add("g2_9_1_3_0_Label", Onxxx_g2_9_1_3_0_Label);	// Message
		SpecialControlHandler.Add("g2_9_1_6_Day", Onxxx_g2_9_1_6_Day);	// 수신 날짜 및 시간
		SpecialControlHandler.Add("g2_9_1_2_1_Label", Onxxx_g2_9_1_2_1_Label);	// 수신
		SpecialControlHandler.Add("g2_9_1_5_ReplyBtn", Onxxx_g2_9_1_5_ReplyBtn);		//GM이 보냈으면 reply를 막는다

		// 버튼에 대한 응답을 해준다.
		InitButtonHandler();
	}

	// Root Object안의 Button에 대한 응답을 실행한다.
	// 추가로 Directory를 붙여서 관리를 원활하고 구분되도록 한다.
	//----------------------------------------------------------------------
	protected void InitButtonHandler()
	{
		EventButtonAdder("g2_9_1_4_DeleteBtn", "OnClick_g2_9_1_4_DeleteBtn");		// 삭제
		EventButtonAdder("g2_9_1_5_ReplyBtn", "OnClick_g2_9_1_5_ReplyBtn");		// 답장.. 수신인이 "GM"이 아닐때만 가능.
		EventButtonAdder("g2_9_1_7_BackBtn", "OnClick_g2_9_1_7_BackBtn");		// 뒤로가기

	}

	//----------------------------------------------------------------------
	public override void OnMsg2( string uiObjectName, UIMessage msgID
								, long VarKeyName, long VarKeyValue, string a_strPar)
	{
		base.OnMsg2(uiObjectName, msgID, VarKeyName, VarKeyValue, a_strPar);
	}

	public void OnClick_g2_9_1_4_DeleteBtn()
	{
		// The mail ID comes from the key value held by the g2_9 contents.
		UIContents mContents = GetUIContents("g2_9");
		long mailID = mContents.GetKeyValue();

		CSMailManager.MailBasic_INFO mailInfo = CSMailManager.Instance.GetMailBasicInfo(mailID);
		// With no attachment, a delete request is sent and the popup is closed with UIClose, while
		// the other buttons use UIDelete.
		if (false == mailInfo.IsHavingAttatched())
		{
			CSGameConnector.Instance.RequestDeleteMail(mailID);
			TSingleton<UIPrefabManager>.Instance.UIClose("g2_9");
        
		}
		else	// 첨부 아이템이 있으면 수령
		{
			// With attachments, the popup stays open and the mail is not deleted here. The bool
			// result is not used, so a full inventory gives no on-screen message from this code.
			TakeAllItemFromMail(mailID);
		}
	}

	public void OnClick_g2_9_1_5_ReplyBtn()
	{
		// The receiver is taken from the g2_9_1_2_0_Label text, which its handler fills with the
		// sender's name, so a reply goes back to the sender.
		GameObject guiObject = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_9", "g2_9_1_2_0_Label");
		UILabel receiveLabel = guiObject.GetComponent<UILabel>();

		string receiver = receiveLabel.text;

		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_9");

		// The g2_8 input fields are looked up only after it is opened. Its body is then emptied
		// and its receiver set to the sender name read above.
		TSingleton<UIPrefabManager>.Instance.UIValOpen("g2_8", 0, 0, false);
		
		UIInput input_input = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_8", "g2_8_1_1_Input").GetComponent<UIInput>();
		UIInput input_receiver = TSingleton<UIPrefabManager>.Instance.GetUIControlObject("g2_8", "g2_8_1_2_Receiver").GetComponent<UIInput>();

		input_input.value = string.Empty;
		input_receiver.value = receiver;
	}

	public void OnClick_g2_9_1_7_BackBtn()
	{
		TSingleton<UIPrefabManager>.Instance.UIDelete("g2_9");
	}

	#region Special Control
	// g2_9_0_0_1_Title [편지확인]
	private string Onxxx_g2_9_0_0_1_Title(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_9__1");
	}

	// g2_9_1_4_0_Label 삭제 버튼.... {[첨부 있음->아이템받기][첨부 없음->삭제]}
	private string Onxxx_g2_9_1_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;

		// The caption depends on attachments: none gives CSG2_9__2 and any attachment gives
		// CSG2_9__3. An unknown mail ID gives an empty caption.
		CSMailManager.MailBasic_INFO mail_info = CSMailManager.Instance.GetMailBasicInfo(keyValue);
		if (mail_info != null)
		{
			if (false == mail_info.IsHavingAttatched())
				result = CSUtils.GetLocalString("CSG2_9__2");
			else
				result = CSUtils.GetLocalString("CSG2_9__3");
		}

		return result;
	}
	// g2_9_1_5_0_Label 답장하기 버튼.
	private string Onxxx_g2_9_1_5_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_9__4");
	}

	// g2_9_1_2_1_Label
	private string Onxxx_g2_9_1_2_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		return CSUtils.GetLocalString("CSG2_9__5");
	}

	// g2_9_1_5_ReplyBtn GM 보낸 메일 리플라이 막기
	private string Onxxx_g2_9_1_5_ReplyBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.None;

		// Only type 1 mail disables the button, and nothing here enables it again. The handler
		// returns null with None because it only changes the button's state.
		UIButton control_btn = cgo.GetComponent<UIButton>();
		if (control_btn != null)
		{
			CSMailManager.MailBasic_INFO mailInfo = CSMailManager.Instance.GetMailBasicInfo(keyValue);
			if (mailInfo != null)
			{
				if (mailInfo.GMB_Type == 1)
				{
					control_btn.isEnabled = false;
				}
			}
		}
		return null;
	}

	// g2_9_1_1_0_Label 보낸이 {[System, GM, xxx]}
	private string Onxxx_g2_9_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;

		// 해당 메일 정보 올림
		if (keyValue > 0)
		{
			CSMailManager.MailBasic_INFO mailBasicInfo = CSMailManager.Instance.GetMailBasicInfo(keyValue);
			// For type 1 mail, the contents and the four parameters (Par1 to Par4, in that order)
			// are passed to MsgSystem2 for conversion, and a null result falls back to the raw
			// contents. Other types show the contents unchanged.
			if (mailBasicInfo.GMB_Type == 1)
			{
				List<long> paramList = new List<long> ();
				paramList.Add(mailBasicInfo.GMB_Par1);
				paramList.Add(mailBasicInfo.GMB_Par2);
				paramList.Add(mailBasicInfo.GMB_Par3);
				paramList.Add(mailBasicInfo.GMB_Par4);

				// 입력파라미터 변경
				result = MsgSystem2.Instance.GetConvertedMsgString(mailBasicInfo.GMB_Contents, paramList);
				if (result == null)
					result = mailBasicInfo.GMB_Contents;
			}
			else
			{
				result = mailBasicInfo.GMB_Contents;
			}
		}

		return result;
	}
	// g2_9_1_2_0_Label 편지 제목. {[heading 없음]}
	private string Onxxx_g2_9_1_2_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;

		CSMailManager.MailBasic_INFO mailBasicInfo = CSMailManager.Instance.GetMailBasicInfo(keyValue);
		if (mailBasicInfo != null)
		{
			// Type 1 mail shows the fixed name "GM". Otherwise a sender account ID of zero or more
			// is turned into a player name, and a negative ID leaves the label empty.
			if (mailBasicInfo.GMB_Type == 1)
			{
				result = "GM";
			}
			else if (mailBasicInfo.GMB_SrcAID >= 0)
			{
				result = CSUsersInfo.Instance.GetPlayerName(mailBasicInfo.GMB_SrcAID);
			}
		}

		return result;
	}

	// g2_9_1_3_0_Label Message
	private string Onxxx_g2_9_1_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;

		CSMailManager.MailBasic_INFO mailBasicInfo = CSMailManager.Instance.GetMailBasicInfo(keyValue);
		if (mailBasicInfo != null)
		{
			result = mailBasicInfo.GMB_Contents;
		}

		// Logs the mail ID and the shown text each time this handler runs.
		Debug.Log(keyValue + " " + result);
		return result;
	}

	// g2_9_1_6_Day 수신 날짜 및 시간
	private string Onxxx_g2_9_1_6_Day(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		string result = string.Empty;

		CSMailManager.MailBasic_INFO mailBasicInfo = CSMailManager.Instance.GetMailBasicInfo(keyValue);
		if (mailBasicInfo != null)
		{
// 원하는 포맷으로.				
			result = string.Format("{0:yyyy-MM-dd, HH:mm}", mailBasicInfo.GMB_GetTime);
		}

		return result;
	}

	#endregion Special Control

	/// <summary>
	/// Each attachment kind is requested in the order money, item, commander. Each is a separate
	/// SendRequestMoveAttatchedData call on the mail's GMB_EID with a kind code.
	/// </summary>
	bool TakeAllItemFromMail(long mailID)
	{
		//. 한번에 하나씩 주는게 아니라 한번에 첩부물 모두를 얻게한다. 
		bool result = true;

		CSMailManager.MailBasic_INFO mail_info = CSMailManager.Instance.GetMailBasicInfo(mailID);
		// Money type 20 sends code 1 and type 10 sends code 2; any other positive type sends
		// nothing.
		if (mail_info.GMB_MoneyType > 0)
		{
			//돈 or 캐쉬...
			if (mail_info.GMB_MoneyType == 20)
				CSGameConnector.Instance.SendRequestMoveAttatchedData(mail_info.GMB_EID, 1);
			else if (mail_info.GMB_MoneyType == 10)
				CSGameConnector.Instance.SendRequestMoveAttatchedData(mail_info.GMB_EID, 2);
		}

		if (mail_info.GMB_itemTID > 0)
		{
			// Before the item request, the equip count is compared with the player's cap. At or
			// above the cap the method returns false, but any money request above has already been
			// sent.
			long max = CSPlayer.Instance.GetPlayerData(0, LanvoTra.VAR_NAME.VARNAME_MAX_HAVE_EQUIP);
			if (CSPlayer.Instance.GetPlayerNation().GetEquipItemCount() >= max)
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log("인벤토리 공간 부족으로 첨부 아이템 수령 실패 가방");
				return false;
			}

			CSGameConnector.Instance.SendRequestMoveAttatchedData(mail_info.GMB_EID, 3);
		}
		// The commander check works the same way against the commander slot count. When it fails,
		// the money and item requests made above still stand.
		if (mail_info.GMB_commanderTID > 0)
		{
			long max = CSPlayer.Instance.GetPlayerData(0, (long)LanvoTra.Resource.COMMANDER_SLOT_COUNT);
			if (CSPlayer.Instance.GetPlayerNation().GetCommanderCount() >= max)
			{
				if (CSUtils.IsDebug() == true)
					Debug.Log("인벤토리 공간 부족으로 첨부 장수 수령");
				return false;
			}

			CSGameConnector.Instance.SendRequestMoveAttatchedData(mail_info.GMB_EID, 4);
		}

		// result is never changed, so true means a request went out for every attachment present.
		return result;
	}
}
