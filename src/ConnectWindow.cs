/*
 * Declares a window type with nothing in it but an empty constructor.
 */
using R2;
using LanveTo;
using UnityEngine;
using Mogo.Util;
using ProtoBuf;
using Mogo.Game;
using Config = OBRANOR.Config;
using LitJson;

public class ConnectWindow : WindowBase
{
    public ConnectWindow()
    {

    }
}
