using UnityEngine;

//城市的战斗位置信息类
public class CSBattleCharacterPosInfo
{
}
