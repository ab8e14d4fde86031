/*
 * Base for config tables: each subclass T gets its own static map from key U to row, loaded lazily
 * the first time dataMap is read. GetDataMap1 reads the protobuf-net asset Data/<type name> from
 * Resources, and a missing asset or a failed deserialize yields an empty map instead. GetDataMap
 * is a second loader that builds the map from CSV through R2ConfigMgr.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using ProtoBuf;
using System.IO;
using R2.Util;
using UnityEngine;

namespace OBRANOR.Config
{
    /// <summary>
	/// 所有表格配置的基类
	/// </summary>
	public abstract class R2ConfigBase<U,T> where T : R2ConfigBase<U,T>
	{
		/// <summary>
		/// 表格数据存储
		/// </summary>
		static Dictionary<U,T> m_dataMap = null;
        public static Dictionary<U, T> dataMap
        {
            get
            {
                // Loading happens once per closed type, timed with TimeDebugTool; after that the
                // cached map is returned.
                if (m_dataMap == null)
                {
                    TimeDebugTool.BeginTest(typeof(T).Name);

                    GetDataMap1();

                    TimeDebugTool.PrintTest(typeof(T).Name, 0.01f);
                }

				return m_dataMap; 
			}
        }

		protected static void GetDataMap1()
		{
			string formatFileName = "Data/" + typeof(T).Name;

			TextAsset ta;
			if (Application.isPlaying)
			{
				ta = Resources.Load(formatFileName) as TextAsset;
			}
			else
			{
				ta = Resources.Load(formatFileName) as TextAsset;
			}
			if (ta != null)
			{
				using (MemoryStream ms = new MemoryStream(ta.bytes))
				{
					try
					{
						m_dataMap = Serializer.Deserialize<Dictionary<U,T>>(ms);
					}
					catch
					{
						m_dataMap = new Dictionary<U,T>();
					}
				}
			}
			else
			{
				m_dataMap = new Dictionary<U,T>();
			}
		}

		/// <summary>
		/// 获得表格数据
		/// </summary>
		protected static void GetDataMap()
		{
			Stopwatch sw = new Stopwatch();
			sw.Start();

			Type type = typeof(T);
			FieldInfo fi = type.GetField("fileName");
			if (fi != null)
			{
                string fileName = fi.GetValue(null) as string;	
                object result = R2ConfigMgr.Instance.FormatData<T>(fileName);
                m_dataMap = result as Dictionary<U, T>;
            }
			else
			{
				UnityEngine.Debug.LogError(string.Format("{0} file name field is null.", typeof(T).ToString()));
				m_dataMap = new Dictionary<U,T>();
			}

			sw.Stop();
			LoggerHelper.Info(string.Format("{0} time: {1}", type, sw.ElapsedMilliseconds));
		}

        public virtual T Clone()
        {
            // MemberwiseClone is shallow, so list fields stay shared between the copy and the
            // original.
            return (T)MemberwiseClone();
        }
    }
}
