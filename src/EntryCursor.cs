/// <summary>
/// EntryCursor points into Table.Tiles through CurrentIndex and carries a Context and an IsActive
/// flag beside it. Each of its twenty-three getters reads the same LEFHNLOJIGP field of the tile at
/// that index, so they all return the same number for a given cursor state. Nothing here sets the
/// fields; callers assign Table and CurrentIndex before reading.
/// </summary>
public class EntryCursor
{
    /// <summary>
    /// No bounds check is made here; a value below zero or at or past the tile count throws as soon
    /// as a getter runs.
    /// </summary>
    public int CurrentIndex;
    public Character Context;
    public Room Table;
    /// <summary>
    /// The getters never consult this flag, so they read the tile whether it is true or false.
    /// </summary>
    public bool IsActive;
    /// <summary>
    /// The read happens on every call, so moving CurrentIndex or swapping Table changes the result;
    /// a null Table throws. GetCurrentValue2 through GetCurrentValue23 do the identical read.
    /// </summary>
    public int GetCurrentValue1()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue2()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue3()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue4()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue5()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue6()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue7()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue8()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue9()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue10()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue11()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue12()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue13()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue14()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue15()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue16()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue17()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue18()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue19()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue20()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue21()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue22()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }

    public int GetCurrentValue23()
    {
        return Table.Tiles[CurrentIndex].LEFHNLOJIGP;
    }
}

public class Record
{
    public short Kind;
    public string Label;
    public Texture2 Header;
    public int Size;
    /// <summary>
    /// Elements are signed, each in -128 to 127; nothing here keeps Size equal to Payload.Length.
    /// </summary>
    public sbyte[] Payload;
}
