using System.Collections.Generic;

/// <summary>What a reuse grid's cell shows: the key its controls get, and their parameters.</summary>
public interface IReuseCellData
{
    long GetKeyName();

    long GetKeyValue();

    List<long> GetParamList();
}
