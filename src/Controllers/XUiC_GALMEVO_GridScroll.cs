/*
 * Declares an empty XUiController subclass that adds no fields or overrides.
 */
using UnityEngine;

namespace IxvaVan.Controllers
{
    internal class XUiC_GALMEVO_GridScroll : XUiController
    {
    }
}
