using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PSP_SAVEDATA_BANK.Tests
{
	public class BankTests
	{
		[Fact]
		public void BackupCopiesNewVersionsAndASecondBackupFindsNothingNew()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.AddSave(sb.SaveDir, "ULJM05000DATA00", "Game A", new DateTime(2024, 1, 2, 3, 4, 5));
				sb.Run(form =>
				{
					sb.SelectStick(form);
					Assert.Single(Ui.Get<ListView>(form, "pspListView").Items);
					Assert.Empty(sb.Backup(form));
					Assert.True(Directory.Exists(Path.Combine(sb.DataRoot, "backup", "ULJM05000DATA00", "20240102030405")));
					TreeView tree = Ui.Get<TreeView>(form, "treeView");
					Assert.Single(tree.Nodes["backupNode"].Nodes["allBackupNode"].Nodes);
					Assert.EndsWith("(1)", tree.SelectedNode.Text);
					Assert.Single(Ui.Get<ListView>(form, "listView").Items);

					Assert.Equal(new[] { Utils.MsgRM.GetString("NewSdNotFoundMsg") }, sb.Backup(form));
				});
			}
		}
	}
}
