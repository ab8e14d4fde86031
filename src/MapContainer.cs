/*
 * Empty component class with no members of its own.
 */
using UnityEngine;
using OBRANOR.Config;
using R2;
using R2.Utils;
using R2.UnityEx;

public class MapContainer : MonoBehaviour
{
}
