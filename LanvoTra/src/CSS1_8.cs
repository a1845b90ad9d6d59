/*
 * A waiting popup tied to an agit destroy request. Back or cancel sends AGIT_DESTROY_REQ with the
 * key from UIContents and closes the popup. It then opens s1_3 when the guild manager has no
 * current agit ID, or g1_35 otherwise. The description names the player given by the key value,
 * and the loading image animates the leader commander's MOS sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSS1_8 : UIManager2 {
	public override void OnBackButton() {
		UIContents cont = gameObject.GetComponent<UIContents>();
		// Without UIContents the ID stays 0, and the request is still sent with it.
		long dwID = 0;
		if(cont)
		{
			dwID = cont.GetKeyValue();
		}

		byte[] msg = new byte[LanvoTra.VarParser.PACKETSIZE_64];
		var socket = new DralaTec.COutputBuffer(msg);
		socket.WriteVariant64(dwID);
		// Only socket.Length() bytes of the PACKETSIZE_64 buffer are sent, which holds just the
		// variant-encoded ID.
		CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.AGIT_DESTROY_REQ, socket.Length(), msg);
		TSingleton<UIPrefabManager>.Instance.UIDelete(name);

		// Both follow-up prefabs receive the same ID as their key value.
		if(LanvoTra.PlayerData.GuildManager.Instance.CurAgitID <= 0)
		{
			TSingleton<UIPrefabManager>.Instance.UIValOpen("s1_3", 0, dwID, false);
		}
		else
		{
			TSingleton<UIPrefabManager>.Instance.UIValOpen("g1_35", 0, dwID, false);
		}
	}

	protected override void OnDestroy() {
		Release();
	}

	protected override void InitUIManager() {
        SpecialControlHandler.Add("s1_8_1_1_Desc", Onxxx_g23_5_2_1_Desc);
        SpecialControlHandler.Add("s1_8_1_2_0_Name", Onxxx_g23_5_2_2_1_Name);
        SpecialControlHandler.Add("s1_8_1_3_Loading", Onxxx_g23_5_2_3_Loading);
		InitButtonHandler();
	}
	
	public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par) {
		base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
	}

	protected void InitButtonHandler() {
		EventButtonAdder_ParamGameObject("s1_8_1_2_CancelBtn", "OnClick_CancelBtn");
	}

	// 취소 버튼
	void OnClick_CancelBtn(GameObject a_GO) {
		OnBackButton();
	}

	string Onxxx_g23_5_2_1_Desc(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.StringName;

		System.Text.StringBuilder stb = new System.Text.StringBuilder();

		// A key value of 0 or less leaves the description empty. Otherwise the name is wrapped in
		// an NGUI colour tag ending with "[-]", followed by the local string.
		if (a_KeyValue > 0) {
			stb.Append("[f79646ff]");
			stb.Append(CSUsersInfo.Instance.GetPlayerName(a_KeyValue));
			stb.Append("[-]");
			stb.Append(CSUtils.GetLocalString("CSS1_8__1"));
		}
		
		return stb.ToString();
	}

	string Onxxx_g23_5_2_2_1_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.StringName;

		return CSUtils.GetLocalString("CSS1_8__2");
	}

	string Onxxx_g23_5_2_3_Loading(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par) {
		a_ResultType = ScriptNameType.ImageName;

		string sLoading = string.Empty;

		long cmd = CSPlayer.Instance.GetLeaderCommander();
		var player = CSPlayer.Instance.GetPlayerInfo(0);

		// A stored MOS of zero or less falls back to the CSV value for the leader's origin ID.
		long dwMOS = player.GetPlayerData(cmd, (long)(int)CMDDataType.CMD_CUR_TMOS);
		if (dwMOS <= 0) {
			long dwCom = CSPlayer.Instance.GetLeaderOriginID();
			dwMOS = CSVDataParser.Instance.GetCSVIntData("CommanderTID", "CMD_CUR_TMOS", dwCom);

		}

		// The animation prefix becomes the sprite name plus "_Run_", and the image shown is its
		// frame "01". With no MOS, the image name is empty and the animation is left unchanged.
		if (dwMOS > 0) {
			string sAnim = CSVDataParser.Instance.GetCSVData("Mos", "MOS_SPR", dwMOS) + "_Run_";

			var UIAnim = a_GO.GetComponent<UISpriteAnimation>();
			if (UIAnim != null) {
				UIAnim.namePrefix = sAnim;
			}

			sLoading = sAnim + "01";
		}

		return sLoading;
	}
}
