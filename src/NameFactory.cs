using System.Collections.Generic;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// Random character names for role creation, drawn from the R2CfgRandomName table: a random row's
/// male or female name, by sex.
/// </summary>
public class NameFactory : Singleton<NameFactory>
{
    /// <summary>
    /// A name from a random row; rows without a name for that sex are skipped. With no usable row
    /// the name is "Player" and four random digits.
    /// </summary>
    public string CreatName(Sex sex)
    {
        List<string> names = new List<string>();
        foreach (R2CfgRandomName row in R2ConfigBase<int, R2CfgRandomName>.dataMap.Values)
        {
            string name = sex == Sex.Male ? row.MaleName : row.FemaleName;
            if (!string.IsNullOrEmpty(name))
            {
                names.Add(name);
            }
        }

        if (names.Count == 0)
        {
            LoggerHelper.Warning("NameFactory: R2CfgRandomName has no " + sex + " names");
            return "Player" + UnityEngine.Random.Range(1000, 10000);
        }
        return names[UnityEngine.Random.Range(0, names.Count)];
    }
}
