/*
 * Tests rules of the bank's classes without the main form. It covers exclusion-entry matching and
 * the size limit, the list comparer found by reflection, and literal matching of quotes and
 * wildcards in IDs, filters and search words. It also covers the choice of the next current
 * version and the backups that the arrange form chooses. AddVersion writes a save into a fresh
 * folder and reads it into a SaveDataManager, so each test builds exactly the versions it names.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static PSP_SAVEDATA_BANK.Tests.Sandbox;

namespace PSP_SAVEDATA_BANK.Tests
{
	public class RuleTests
	{
		/// <summary>A version read from a folder made on the stand-in stick, added to the manager.</summary>
		private static VersionInfo AddVersion(Sandbox sb, SaveDataManager sdm, string folder, DateTime date,
			string info = "info", bool fromPSP = true)
		{
			// A GUID in "N" format names a new directory for each call, so saves with the same
			// folder name never collide.
			string dir = sb.AddSave(Path.Combine(sb.Root, Guid.NewGuid().ToString("N")), folder, "Title", date, info);
			// The true argument to GetVersionInfo is what adds the version to the manager, which
			// the name lookups below depend on.
			return new SaveData(dir, fromPSP).GetVersionInfo(sdm, true);
		}

		[Fact]
		public void ExclusionEntriesMatchTheWholeNameOrAPartCaseSensitivelyAndTheSizeLimitHidesLargerSaves()
		{
			ExceptedSaveDataName full = new ExceptedSaveDataName(A0, MatchPattern.FullMatch);
			ExceptedSaveDataName part = new ExceptedSaveDataName("DATA0", MatchPattern.PartMatch);
			Assert.True(full.IsMatch(A0));
			Assert.False(full.IsMatch(A0 + "1"));
			// Full matching is case-sensitive, so a lower-cased A0 fails.
			Assert.False(full.IsMatch(A0.ToLower()));
			Assert.True(part.IsMatch(A1));
			Assert.False(part.IsMatch(A1.ToLower()));
			// An empty part entry matches any name.
			Assert.True(new ExceptedSaveDataName("", MatchPattern.PartMatch).IsMatch(B0));
			// Entries are equal when both name and pattern agree.
			Assert.Equal(new ExceptedSaveDataName("DATA0", MatchPattern.PartMatch), part);
			Assert.NotEqual(new ExceptedSaveDataName("DATA0", MatchPattern.FullMatch), part);

			using (Sandbox sb = new Sandbox())
			{
				UserDataSetting u = new UserDataSetting();
				u.ExceptedSaveData.Add(part);
				u.ExceptedSaveData.Add(full);
				// A0 matches both entries, and part, added first, is returned, so the earliest
				// match in list order is taken.
				Assert.Same(part, u.GetMatchingExceptedSaveData(A0));
				Assert.Null(u.GetMatchingExceptedSaveData(B0));
				// The test expects a save built with under extra bytes to be excepted at LimitSize
				// 1 and one built with a byte fewer not to be, so the boundary lies between those
				// two sizes.
				u.LimitSize = 1;
				int under = 1024 * 1024 - 4912 - Png.Length;
				Assert.True(u.IsMatchExceptedSaveData(new SaveData(sb.AddSave(sb.SaveDir, B0, "B", Jan1, extraBytes: under), true)));
				// A different folder name lets the second save sit beside the first in the same
				// stick folder.
				Assert.False(u.IsMatchExceptedSaveData(new SaveData(sb.AddSave(sb.SaveDir, "ULUS10000SAVE01", "B", Jan1, extraBytes: under - 1), true)));
			}
		}

		[Fact]
		public void TheListComparerSortsTextColumnsByTextAndTheSizeColumnByBytesInEitherOrder()
		{
			// The comparer type is looked up by name and built with a column index and a sort
			// order.
			Type type = typeof(MainForm).Assembly.GetType("PSP_SAVEDATA_BANK.ListViewItemComparer");
			Func<int, SortOrder, IComparer> comparer = (col, order) => (IComparer)Activator.CreateInstance(type, col, order);
			Func<string, string, long, ListViewItem> item = (title, size, bytes) =>
			{
				ListViewItem i = new ListViewItem(new[] { title, "", size });
				// The comparer reads the byte count from the Tag of the size subitem, not from the
				// text.
				i.SubItems[2].Tag = bytes;
				return i;
			};
			// As text, "10 KB" sorts before "9 KB", but by bytes 9216 comes before 10240, so small
			// sorts first on column 2.
			ListViewItem small = item("b", "9 KB", 9 * 1024), big = item("a", "10 KB", 10 * 1024), same = item("a", "9 KB", 9 * 1024);
			// Column 0 compares titles, and "a" before "b" puts big first.
			Assert.True(comparer(0, SortOrder.Ascending).Compare(big, small) < 0);
			Assert.True(comparer(0, SortOrder.Descending).Compare(big, small) > 0);
			Assert.True(comparer(2, SortOrder.Ascending).Compare(small, big) < 0);
			Assert.True(comparer(2, SortOrder.Descending).Compare(small, big) > 0);
			// Equal byte counts compare as 0 even though the titles differ.
			Assert.Equal(0, comparer(2, SortOrder.Ascending).Compare(small, same));
		}

		[Fact]
		public void QuotesAndWildcardsInNamesAndWordsAreMatchedLiterally()
		{
			using (Sandbox sb = new Sandbox())
			{
				SaveDataManager sdm = new SaveDataManager(new UserDataSetting());
				VersionInfo odd = AddVersion(sb, sdm, "O'K000000DATA", Jan1, "50% a*b [x] it's");
				// A decoy version whose info would match a*b, 50% or [x] if those acted as
				// wildcards, and "it's" if the quote were dropped.
				AddVersion(sb, sdm, "ULJM05000DATA", Jan1, "aXb 50 x its");
				Assert.Equal("O'K000000", sdm.GetGameInfoByGameID("O'K000000").GameID);
				Assert.Equal(odd.SaveData.SdID, sdm.GetSaveDataInfoByFolderName("O'K000000DATA").SdID);
				sdm.ResetViewFilter();
				sdm.AddFilterByGameID("O'K000000");
				Assert.Equal(new[] { odd.VerID }, sdm.VerView.Cast<DataRowView>().Select(r => (int)r["VerID"]));

				SearchOptFactory opt = new SearchOptFactory();
				// With title, description and memo off, the words have to be found in the info
				// text.
				opt.ChkTitle = opt.ChkDesc = opt.ChkMemo = false;
				foreach (string word in new[] { "a*b", "%", "[x]", "it's", "*" })
				{
					opt.SearchWord = word;
					sdm.ResetViewFilterBySearchOption(opt);
					Assert.Equal(new[] { odd.VerID }, sdm.VerView.Cast<DataRowView>().Select(r => (int)r["VerID"]));
				}
			}
		}

		[Fact]
		public void TheNextCurrentVersionIsTheSecondNewestFromTheStickOfThatSave()
		{
			using (Sandbox sb = new Sandbox())
			{
				SaveDataManager sdm = new SaveDataManager(new UserDataSetting());
				// A0 gets stick versions dated Jan1, Jan3 and Feb1 and a newer version not from
				// the stick; Jan3 is the second newest from the stick.
				AddVersion(sb, sdm, A0, Jan1);
				VersionInfo second = AddVersion(sb, sdm, A0, Jan3);
				AddVersion(sb, sdm, A0, Feb1);
				AddVersion(sb, sdm, A0, Recent, fromPSP: false);
				AddVersion(sb, sdm, A1, Jan2);
				AddVersion(sb, sdm, A1, Recent, fromPSP: false);
				Assert.Equal(second.VerID, sdm.GetNextCurrentVersionInfo(second.SaveData.SdID).VerID);
				// A1 has one stick version and one non-stick version, so there is no second stick
				// version and the result is null.
				Assert.Null(sdm.GetNextCurrentVersionInfo(sdm.GetSaveDataInfoByFolderName(A1).SdID));
			}
		}

		[Fact]
		public void TheArrangerChoosesEmptyBackupsNewerIdenticalStickBackupsAndBackupsContainedInALargerOne()
		{
			using (Sandbox sb = new Sandbox())
			{
				SaveDataManager sdm = new SaveDataManager(new UserDataSetting());
				VersionInfo[] v = Enumerable.Range(1, 4).Select(n => AddVersion(sb, sdm, "ULJM0500" + n + "DATA00", Jan1)).ToArray();
				VersionInfo imp = AddVersion(sb, sdm, A0, Jan1, fromPSP: false);
				// Makes a backup dated on the first of the given month of 2024 from the listed
				// versions and returns its id.
				Func<int, bool, VersionInfo[], int> backup = (month, fromPSP, vers) => AddBackup(sdm, new DateTime(2024, month, 1), fromPSP, vers);
				// Two identical backups not from the stick; no setting chooses either of them.
				backup(8, false, new[] { imp });
				backup(7, false, new[] { imp });
				// The same two versions in another order; with repetitions on, the newer of the
				// pair is chosen.
				int newerCopy = backup(6, true, new[] { v[0], v[1] });
				int olderCopy = backup(5, true, new[] { v[1], v[0] });
				// Holds only v[0], which the larger month-3 backup contains.
				int part = backup(4, true, new[] { v[0] });
				backup(3, true, new[] { v[0], v[1], v[2] });
				int empty = backup(2, true, new VersionInfo[0]);
				// Shares v[2] with the month-3 backup but is contained in no other backup, so it
				// is kept.
				backup(1, true, new[] { v[2], v[3] });

				Func<bool, bool, bool, int[]> arrange = (delEmpty, delSame, delContained) =>
				{
					int[] chosen = null;
					Ui.Run(() =>
					{
						using (ArrangeBkInfoForm form = new ArrangeBkInfoForm())
						{
							// The arrange form is given its settings and manager before Show, and
							// the check boxes are set afterwards.
							form.Userdata = new UserDataSetting();
							form.Sdm = sdm;
							form.Show();
							Ui.Get<CheckBox>(form, "delIncludeOtherBkInfoCheckBox").Checked = delContained;
							Ui.Get<CheckBox>(form, "delRepetitionBkInfoCheckBox").Checked = delSame;
							Ui.Get<CheckBox>(form, "delEmptyBkInfoCheckBox").Checked = delEmpty;
							Ui.Click(form, "okButton_Click");
							// The chosen ids are sorted ascending, which is the order in which the
							// backups were made in the expected arrays.
							chosen = form.BkIDList.Cast<int>().OrderBy(id => id).ToArray();
						}
					});
					return chosen;
				};
				// With repetitions off, only the empty backup is chosen.
				Assert.Equal(new[] { empty }, arrange(true, false, true));
				Assert.Equal(new[] { newerCopy, empty }, arrange(true, true, false));
				// Both copies and the contained backup are chosen, and the empty one is kept
				// because its box is off.
				Assert.Equal(new[] { newerCopy, olderCopy, part, empty }, arrange(false, true, true));
			}
		}
	}
}
