using System.Collections.Generic;
using OBRANOR.Config;

/// <summary>
/// Random character names for role creation, drawn from the R2CfgRandomName table: a random row's
/// male or female name, by sex.
/// </summary>
public class NameFactory : Singleton<NameFactory>
{
    public string CreatName(Sex sex)
    {
        List<R2CfgRandomName> rows = new List<R2CfgRandomName>(R2ConfigBase<int, R2CfgRandomName>.dataMap.Values);
        R2CfgRandomName row = rows[UnityEngine.Random.Range(0, rows.Count)];
        return sex == Sex.Male ? row.MaleName : row.FemaleName;
    }
}
