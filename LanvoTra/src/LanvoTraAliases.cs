// A few LanvoTra types are written both as LanvoTra.X and, in files that do not import LanvoTra,
// as plain X; these aliases let both spellings name the same type.
global using CSEnum = LanvoTra.CSEnum;
global using DUNGEON_TYPE = LanvoTra.DUNGEON_TYPE;
global using MoneyType = LanvoTra.MoneyType;
// CSG10_17 names the user info cache CSUserInfo.
global using CSUserInfo = CSUsersInfo;
// The files that import LanvoTra name player data as PlayerData.X.
global using PlayerData = LanvoTra.PlayerData;
