using System;
using Xunit;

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
}
