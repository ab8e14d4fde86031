/*
 * Turns a CSV config file into a Dictionary<int, T> by reflection, returned as object for
 * R2ConfigBase.GetDataMap to cast.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using R2.Util;
using UnityEngine;

namespace OBRANOR.Config
{
	public class R2ConfigMgr : Singleton<R2ConfigMgr>
	{
        public R2ConfigMgr()
        {
            
        }

        public object FormatData<T>(string fileName)
        {
            return FormatCSVData<T>(fileName);
        }

		private object FormatCSVData<T>(string fileName)
		{
            Stopwatch sw = new Stopwatch();
            sw.Start();

            UnityEngine.Debug.Log("star" + Time.realtimeSinceStartup+"file:"+fileName);

            object result = null;
            try
            {
                Type dicType = typeof(Dictionary<int, T>);
                result = dicType.GetConstructor(Type.EmptyTypes).Invoke(null);
                Type type = typeof(T);
                PropertyInfo[] props = type.GetProperties();

                // For each row, a new T is made with its parameterless constructor. Every public
                // property is set from the cell whose column name equals the property name,
                // converted by StringUtils.GetValue, or set to StringUtils.GetDefaultValue when
                // that column is absent.
                CSVReaderMgr.ReadCSV(fileName, (CSVNode node, string index) =>
                {
                    object obj = type.GetConstructor(Type.EmptyTypes).Invoke(null);

                    for (int i = 0; i < props.Length; i++)
                    {
                        PropertyInfo prop = props[i];

                        if (node.dicNodeString.ContainsKey(prop.Name))
                        {
                            object value = StringUtils.GetValue(node.dicNodeString[prop.Name], prop.PropertyType);
                            prop.SetValue(obj, value, null);
                        }
                        else
                        {
                            prop.SetValue(obj, StringUtils.GetDefaultValue(prop.PropertyType), null);
                        }
                    }

                    // The row index string becomes the int key, and Dictionary.Add throws on a
                    // repeated index.
                    dicType.GetMethod("Add").Invoke(result, new object[] { StringUtils.GetValue(index, typeof(int)), obj });
                });
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so the caller gets whatever was built so
                // far, or null if the dictionary itself was never made.
                LoggerHelper.Error("FormatData Error: " + fileName +"  "+ e.Message, true);
            }

            sw.Stop();
            UnityEngine.Debug.Log("end"+Time.realtimeSinceStartup + "file:" + fileName + "=" + sw.ElapsedMilliseconds);

			return result;
        }
    }
}
