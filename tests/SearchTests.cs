/*
 * Drives the search dialog and checks which versions the search node lists by date, category, tag
 * and keyword, and which input is refused. Search sets every control on each call, so one search
 * never inherits another's settings. It asserts that no message box appeared, that the search node
 * ends selected, and returns that node's version keys.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static PSP_SAVEDATA_BANK.Tests.Sandbox;

namespace PSP_SAVEDATA_BANK.Tests
{
	public class SearchTests
	{
		/// <summary>Searches through the search dialog; null leaves a section off, an empty array
		/// turns it on with nothing checked. Returns the listed versions.</summary>
		private static string[] Search(MainForm form, SearchDateType type = SearchDateType.All, DateTime from = default(DateTime),
			DateTime to = default(DateTime), int days = 7, string word = null, string fields = "", string[] cgs = null, string[] tags = null)
		{
			Assert.Empty(Ui.Dialog<SearchForm>(() => Ui.Click(form, "searchTSButton_Click"), d =>
			{
				// The combo index is the SearchDateType value, so the enum order has to match the
				// combo items.
				Ui.Get<ComboBox>(d, "dateStypeComboBox").SelectedIndex = (int)type;
				// A default date leaves the picker as the dialog opened it.
				if (from != default(DateTime)) Ui.Get<DateTimePicker>(d, "fromDateTimePicker").Value = from;
				if (to != default(DateTime)) Ui.Get<DateTimePicker>(d, "toDateTimePicker").Value = to;
				Ui.Get<NumericUpDown>(d, "numericUpDown").Value = days;
				Ui.Get<CheckBox>(d, "wordSearchCheckBox").Checked = word != null;
				Ui.Get<ComboBox>(d, "wordComboBox").Text = word ?? string.Empty;
				foreach (string box in new[] { "title", "info", "desc", "memo" })
					Ui.Get<CheckBox>(d, box + "CheckBox").Checked = fields.Contains(box);
				foreach (var section in new[] { Tuple.Create("Cg", cgs), Tuple.Create("Tag", tags) })
				{
					Ui.Get<CheckBox>(d, "enable" + section.Item1 + "CheckBox").Checked = section.Item2 != null;
					foreach (ListViewItem i in Ui.Get<ListView>(d, section.Item1.ToLower() + "ListView").Items)
						i.Checked = section.Item2 != null && section.Item2.Contains(i.Text);
				}
				Ui.Click(d, "searchButton_Click");
			}));
			Assert.Same(Node(form, "searchNode"), Tree(form).SelectedNode);
			return Keys(List(form));
		}

		[Fact]
		public void DateSearchTakesATermTheDaysBeforeOrAfterADateOrTheRecentDaysAndClearingDropsTheNode()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.Run(form =>
				{
					Assert.Equal(Sorted(A0v1, A1v1, B0v1), Search(form, SearchDateType.Term, Jan1.Date, new DateTime(2024, 1, 15)));
					Assert.Equal(Sorted(A0v1, A1v1), Search(form, SearchDateType.Before, Jan2.Date));
					Assert.Equal(Sorted(B0v1, A0v2, A0imp), Search(form, SearchDateType.After, Jan3.Date));
					// Only A0imp lies within the last seven days.
					Assert.Equal(Sorted(A0imp), Search(form, SearchDateType.Recent, days: 7));

					// Clearing in the dialog removes the search node from the tree.
					Ui.Dialog<SearchForm>(() => Ui.Click(form, "searchTSButton_Click"), d => Ui.Click(d, "clearButton_Click"));
					Assert.Null(Tree(form).Nodes["searchNode"]);
				});
			}
		}

		[Fact]
		public void TermAndRecentSearchIncludeTheSavesOfTheirLastDay()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				// A new B0 save one second after today's midnight, which the backup below takes
				// in.
				sb.AddSave(sb.SaveDir, B0, "Game B", DateTime.Today.AddSeconds(1));
				sb.Run(form =>
				{
					sb.Backup(form);
					// The term ends at a midnight and still takes that day's saves, so the end
					// date counts as the whole day.
					Assert.Equal(Sorted(A0v1, A1v1), Search(form, SearchDateType.Term, Jan1.Date, Jan2.Date));
					// The recent search takes in today's new save together with A0imp.
					Assert.Equal(Sorted(A0imp, Key(B0, DateTime.Today.AddSeconds(1))), Search(form, SearchDateType.Recent, days: 7));
				});
			}
		}

		[Fact]
		public void CategoryAndTagSearchTakeTheCheckedOnesAndNoneCheckedMeansUnsetOrUntagged()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.Run(form =>
				{
					Assert.Equal(Sorted(A0v1, A0v2, A0imp, A1v1), Search(form, cgs: new[] { "Cat" }));
					// With no category checked, only versions of games without a category match,
					// which here is B0v1 of Game B.
					Assert.Equal(Sorted(B0v1), Search(form, cgs: new string[0]));
					Assert.Equal(Sorted(A0v1, B0v1), Search(form, tags: new[] { "Tag" }));
					// With no tag checked, only untagged versions match.
					Assert.Equal(Sorted(A0v2, A0imp, A1v1), Search(form, tags: new string[0]));
					// Category and tag together narrow the result: Cat gives four versions and Tag
					// two, and only A0v1 is in both.
					Assert.Equal(Sorted(A0v1), Search(form, cgs: new[] { "Cat" }, tags: new[] { "Tag" }));
				});
			}
		}

		[Fact]
		public void KeywordsMatchAnyWordInTheCheckedFieldsWithTitleMeaningTheGameID()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.Run(form =>
				{
					// The title field matches the game ID, so "ULUS" finds B0v1 while "Game", a
					// title word, finds nothing.
					Assert.Equal(Sorted(B0v1), Search(form, word: "ULUS", fields: "title"));
					Assert.Empty(Search(form, word: "Game", fields: "title"));
					// Space-separated words are alternatives: "v2" finds A0v2 and "B0" finds B0v1.
					Assert.Equal(Sorted(A0v2, B0v1), Search(form, word: "v2 B0", fields: "info"));
					Assert.Equal(Sorted(A0imp), Search(form, word: "imp", fields: "desc"));
					Assert.Equal(Sorted(A1v1), Search(form, word: "note", fields: "memo"));
					Assert.Equal(Sorted(A1v1, A0imp), Search(form, word: "note imp", fields: "desc memo"));
					Assert.Empty(Search(form, word: "note", fields: "desc"));
					// Trailing spaces add no empty word, which would otherwise match everything.
					Assert.Equal(Sorted(A0imp), Search(form, word: "imp  ", fields: "desc"));
				});
			}
		}

		[Fact]
		public void AnEmptyWordAndAFromDateAfterTheToDateAreRefused()
		{
			using (Sandbox sb = new Sandbox())
			{
				sb.MakeBank();
				sb.Run(form =>
				{
					var texts = Ui.Dialog<SearchForm>(() => Ui.Click(form, "searchTSButton_Click"), d =>
					{
						Ui.Get<CheckBox>(d, "wordSearchCheckBox").Checked = true;
						// An empty word is refused with the first message.
						Ui.Click(d, "searchButton_Click");
						Ui.Get<CheckBox>(d, "wordSearchCheckBox").Checked = false;
						Ui.Get<ComboBox>(d, "dateStypeComboBox").SelectedIndex = (int)SearchDateType.Term;
						// A from date after the to date is refused with the second message, and
						// the dialog stays open.
						Ui.Get<DateTimePicker>(d, "fromDateTimePicker").Value = Jan2;
						Ui.Get<DateTimePicker>(d, "toDateTimePicker").Value = Jan1;
						Ui.Click(d, "searchButton_Click");
						Assert.True(d.Visible);
						Ui.Click(d, "closeButton_Click");
					});
					Assert.Equal(new[] { Msg("SearchWordEmptyErrorMSg"), Msg("SearchTermErrorMsg") }, texts);
					Assert.Null(Tree(form).Nodes["searchNode"]);
					// The refused searches leave the search setting off.
					Assert.False(Ui.Get<UserDataSetting>(form, "userdata").SearchOption.DoSearch);
				});
			}
		}
	}
}
