using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using LanvoTra;
using UnityEngine;
using Xunit;

/// <summary>
/// The text tables of the tests, loaded once as the program loads them: a text bundle handed to
/// CSVDataParser.SetTextAssetBundle (as CSBundleManager.AddBundleDic does), then CSVDataParser.Init.
/// Tab-separated, header first, the row key in the first cell. Init makes engine singletons, so
/// users are in the "engine" collection.
/// </summary>
public static class GameTables
{
    static GameTables()
    {
        // The shipped tables, with the tests' rows added in their column order.
        var tables = new System.Collections.Generic.Dictionary<string, string>();
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "External", "Etc", "TxtData"), "*.txt"))
            tables[Path.GetFileNameWithoutExtension(file)] = File.ReadAllText(file);
        // Entry 2 has no word.
        tables["BanChat"] = "BANCHAT_ID\tBANCHAT_NAME\n1\tdarn\n2\n";
        // 40120 is 120's legacy enum (InventoryBase._OLD_VAR_DIFF apart).
        tables["EnumList"] += "VARNAME_GOLD\t120\nVARNAME_GOLD_OLD\t40120\n";
        // The building popup's texts (String rows with Windows line ends) and the messages the windows open.
        tables["BuildingBasic"] += "7\t101\t102\t103\tIcon_Castle\t0\t0\t0\t0\n";
        tables["String"] += "101\tCastle\r\n102\t-\r\n103\tHolds the lord\r\n";
        tables["MessageSystem"] += "SYS_BATTLE_EXIT_WARNING\t9999_2_popup\t40\t2001\nSYS_UI_TEST\t9999_2_popup\t41\t2001\nSYS_CONSUM_GOLD\t9999_4_popup\t42\t2001\n";
        // Level 3 repeats level 2's key; level 4 leaves its food cell empty.
        tables["BldBreadbasket"] = "BLD_LEVEL\tBLD_BRED_MAX_FOOD\tBLD_BRED_TIME\r\n1\t500\t1.5\r\n2\t900\t2.5\r\n2\t7\t7\r\n4\t\t4.5\r\n";

        string path = Path.Combine(Path.GetTempPath(), "lanvotra-tests-txtdata-" + Environment.ProcessId + ".unity3d");
        File.Delete(path);
        using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
        {
            foreach (var table in tables)
                Add(zip, table.Key, table.Value);
        }
        CSVDataParser.Instance.SetTextAssetBundle(AssetBundle.LoadFromFile(path));
        File.Delete(path);
        CSVDataParser.Instance.Init();
    }

    private static void Add(ZipArchive zip, string table, string text)
    {
        using (StreamWriter writer = new StreamWriter(zip.CreateEntry("assets/resources/external/etc/txtdata/" + table + ".txt").Open()))
            writer.Write(text);
    }

    public static void Load() { }
}

[Collection("engine")]
public class TableTests
{
    [Fact]
    public void TableReaderLoadsRowsByKeyAndSkipsTheHeader()
    {
        var table = new CSBuildingTableData();
        table.Load("BLD_UID,BLD_NAME_STR,BLD_SIZE,BLD_PREF_PATH,BLD_PREF,BLD_STATE_INDEX,BLD_DSTR_CHCK,BLD_TIME,BLD_COST,BLD_ADD_PSSB,S1,S2,S3,S4,S5,MG,MF,GPS,CG,CF\r\n"
                 + "7,1007,2,Prefabs/Bld,Castle,3,0,1.5,500,1,11,12,13,14,15,20,21,22,23,24\r\n\r\n");

        Assert.True(table.GetBuildingData(7, out BuildingData_Table row));
        Assert.Equal("Castle", row.BLD_PREF);
        Assert.Equal(500, row.BLD_COST);
        Assert.Equal(15, row.BLD_BTN_SLOT_5);
        Assert.Equal(24, row.BLD_CAP_FOOD);
        Assert.False(table.GetBuildingData(1007, out _));
    }

    [Fact]
    public void RepeatedKeyStopsTheLoadAndKeepsTheFirstRow()
    {
        var table = new CSAttachNodeTableData();
        Assert.Throws<ArgumentException>(() => table.Load("Index,NodeName\n1,Head\n1,Hand\n2,Foot\n"));

        Assert.True(table.GetAttachNodeData(1, out AttachNode_Data row));
        Assert.Equal("Head", row.NodeName);
        Assert.False(table.GetAttachNodeData(2, out _));
    }

    [Fact]
    public void TextTableFromTheBundleAnswersByKeyAndColumn()
    {
        GameTables.Load();
        CSVDataParser tables = CSVDataParser.Instance;

        Assert.Equal(900, tables.GetCSVIntData("BldBreadbasket", "BLD_BRED_MAX_FOOD", 2));
        Assert.Equal(1.5f, tables.GetfloatData("BldBreadbasket", "BLD_BRED_TIME", 1));
        // A device whose culture writes decimals with a comma reads the tables' dots the same.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { Assert.Equal(1.5f, tables.GetfloatData("BldBreadbasket", "BLD_BRED_TIME", 1)); }
        finally { CultureInfo.CurrentCulture = culture; }
        Assert.Equal(3, tables.GetCSVTable("BldBreadbasket").GetCount());
    }

    [Fact]
    public void MissingTableKeyOrColumnAndAShiftedRowAnswerTheirMarkers()
    {
        GameTables.Load();
        CSVDataParser tables = CSVDataParser.Instance;

        Assert.Equal(GlobalVar.ErrorValue, tables.GetCSVIntData("NoSuchTable", "BLD_BRED_MAX_FOOD", 1));
        Assert.Equal(-1, tables.GetCSVIntData("BldBreadbasket", "BLD_BRED_MAX_FOOD", 9));
        Assert.Equal(-1, tables.GetCSVIntData("BldBreadbasket", "NO_COLUMN", 1));
        // The empty cell is dropped, so the time moves into the food column.
        Assert.Equal(4.5f, tables.GetfloatData("BldBreadbasket", "BLD_BRED_MAX_FOOD", 4));
        Assert.Null(tables.GetStringData("BldBreadbasket", "BLD_BRED_TIME", 4));
    }
}
