/*
 * Declares an empty class with no members or Harmony attributes.
 */
using HarmonyLib;
using UnityEngine;

namespace IxvaVan.PatchPrefix
{
    internal class PatchPrefix_Brightness
    {
    }
}
