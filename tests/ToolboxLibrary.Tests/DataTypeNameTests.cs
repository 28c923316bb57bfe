/*
 * Checks how DataControl and TitleDataControl map names to types. Each name in a control's
 * '|'-joined drop-down list is passed to SetTypeDataControlFromString. It must read back
 * unchanged, pick a DataType that no other name picks, and raise DataChanged once. A name outside
 * the list must leave the type as it was and raise no event.
 */
using System;
using System.Collections.Generic;
using ToolboxLibrary;
using Xunit;

public class DataTypeNameTests
{
    [Fact]
    public void EveryListedNameSetsItsTypeAndReadsBack_OnDataAndTitleControls()
    {
        DataControl data = new DataControl();
        TitleDataControl title = new TitleDataControl();
        int dataChanges = 0, titleChanges = 0;
        data.DataChanged += delegate { dataChanges++; };
        title.DataChanged += delegate { titleChanges++; };

        HashSet<DataType> dataTypes = new HashSet<DataType>(), titleTypes = new HashSet<DataType>();
        string[] dataNames = data.GetDropDownList().Split('|');
        foreach (string name in dataNames)
        {
            data.SetTypeDataControlFromString(name);
            Assert.Equal(name, data.GetTypeDataControlString());
            dataTypes.Add(data.TypeDataControl);
        }
        string[] titleNames = title.GetDropDownList().Split('|');
        foreach (string name in titleNames)
        {
            title.SetTypeDataControlFromString(name);
            Assert.Equal(name, title.GetTypeDataControlString());
            titleTypes.Add(title.TypeDataControl);
        }

        // Each set raised DataChanged exactly once, so the counters equal the number of names.
        Assert.Equal(dataNames.Length, dataChanges);
        Assert.Equal(titleNames.Length, titleChanges);
        // The data control offers a name for every DataType value. The title control's list is not
        // held to that count.
        Assert.Equal(Enum.GetValues(typeof(DataType)).Length, dataNames.Length);
        // Each name picks a type of its own.
        Assert.Equal(dataNames.Length, dataTypes.Count);
        Assert.Equal(titleNames.Length, titleTypes.Count);
    }

    [Fact]
    public void ANameThatMatchesNoTypeChangesNothing()
    {
        // Starting from a known type lets the checks below show that an unrecognised name leaves
        // that type in place.
        DataControl data = new DataControl { TypeDataControl = DataType.Rank };
        TitleDataControl title = new TitleDataControl { TypeDataControl = DataType.Rank };
        int changes = 0;
        data.DataChanged += delegate { changes++; };
        title.DataChanged += delegate { changes++; };

        data.SetTypeDataControlFromString("Nothing");
        title.SetTypeDataControlFromString("Nothing");

        Assert.Equal(DataType.Rank, data.TypeDataControl);
        Assert.Equal(DataType.Rank, title.TypeDataControl);
        Assert.Equal(0, changes);
    }
}
