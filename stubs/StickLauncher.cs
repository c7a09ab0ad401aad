// A stand-in for Windows reporting a removable drive, for hosts where Mono reports none (Mono on
// Linux lists no drive as Removable, so PSPDrives never finds a memory stick). It takes one
// argument, a folder that plays the stick's root (holding PSP\SAVEDATA\<save folders>), starts
// the program through its own entry point and, once the main window has loaded, lists that folder
// in the window's PSPDrives and has the window refresh its drive combo, as a stick's arrival does.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace PSP_SAVEDATA_BANK.Stubs
{
	static class StickLauncher
	{
		[STAThread]
		static void Main(string[] args)
		{
			// Drive roots end with a separator; the program appends "PSP\SAVEDATA" to them.
			string root = Path.GetFullPath(args[0]).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

			EventHandler listStick = null;
			listStick = (sender, e) =>
			{
				MainForm form = Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.Visible);
				if (form == null)
					return;
				Application.Idle -= listStick;
				PSPDrives drives = (PSPDrives)typeof(MainForm).GetField("pspdrives",
					BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				drives.Drivelist[root] = new DriveInfo(root);
				drives.Selected_drive = root;
				typeof(MainForm).GetMethod("ReSetDriveCombo",
					BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
			};
			Application.Idle += listStick;

			typeof(MainForm).Assembly.GetType("PSP_SAVEDATA_BANK.Program")
				.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
		}
	}
}
