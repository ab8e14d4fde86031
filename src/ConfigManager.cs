using System.Xml.Serialization;

using UnityEngine;

/// <summary>
/// 配置管理器
/// </summary>
public class ConfigManager : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
