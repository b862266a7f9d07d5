/*
 * Declares an empty internal class that has no fields or methods.
 */
using UnityEngine;


namespace IxvaVan.ModConditions
{
    internal class YE_Extension
    {
    }
}
