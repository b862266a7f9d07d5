/*
 * Offers a button that installs a folder named by tfpFolder into the legacy mods base path. When
 * pressed, if that folder does not exist, it unzips an archive shipped in this mod's Resources
 * folder into the base path. It then refreshes bindings so the hasTFP value, which checks the disk
 * on each read, can update the UI.
 */
using System.IO;
using System.IO.Compression;
using System.Reflection;
using UnityEngine;

namespace IxvaVan;

internal class XUiC_GALMEVO_CheckTFP : XUiController
{
	private string modFolder = ModManager.ModsBasePathLegacy;

	/// <summary>
	/// Resolved when the controller is constructed, from the mod that owns the executing assembly.
	/// </summary>
	private string modResourcesFolder = ModManager.GetModForAssembly(Assembly.GetExecutingAssembly()).Path + "/Resources/";

	private string tfpFolder = "0_TFP_Harmony";

	private XUiC_SimpleButton btnInstallTFP;

	public override void OnOpen()
	{
		base.OnOpen();
		RefreshBindings();
	}

	public override void Init()
	{
		base.Init();
		btnInstallTFP = GetChildById("btnTfpCheck") as XUiC_SimpleButton;
		if (btnInstallTFP != null)
		{
			btnInstallTFP.OnPressed += btnInstallTFP_OnPressed;
		}
	}

	private void btnInstallTFP_OnPressed(XUiController _sender, int _mouseButton)
	{
		if (!HasModFolder(modFolder, tfpFolder))
		{
			ExtractFilesConfig(modResourcesFolder, modFolder + "/", "000rxfiletfp.rxui");
		}
		// Refreshes even when nothing was extracted, so hasTFP always reflects the current disk
		// state.
		RefreshBindings();
	}

	public static bool HasModFolder(string path, string _modName)
	{
		// Joins the two parts with "/", for example "<base>/0_TFP_Harmony".
		path = path + "/" + _modName;
		if (Directory.Exists(path))
		{
			return true;
		}
		return false;
	}

	public static void ExtractFilesConfig(string pathbase, string pathMod, string _fileExtractName)
	{
		// Returns without any message if the archive or the destination directory is missing.
		if (!File.Exists(pathbase + _fileExtractName))
		{
			return;
		}
		if (!Directory.Exists(pathMod))
		{
			return;
		}
		if (string.IsNullOrEmpty(_fileExtractName))
		{
			return;
		}
		try
		{
			// Any exception is swallowed, for example when an entry already exists at the
			// destination. Files written before the failure stay in place.
			ZipFile.ExtractToDirectory(pathbase + _fileExtractName, pathMod);
		}
		catch
		{
		}
	}

	public override bool GetBindingValue(ref string value, string bindingName)
	{
		switch (bindingName)
		{
		case "hasTFP":
			value = HasModFolder(modFolder, tfpFolder).ToString();
			return true;
		default:
			return base.GetBindingValue(ref value, bindingName);
		}
	}
}
