using System;
using System.Collections.Generic;
using TalraBex.ControlLib;
using TalraBex.ControlLib.BulletBox;
using TalraBex.ControlLib.Events;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.Pagination;
using Xunit;

namespace TalraBex.Tests
{
	/// <summary>
	/// The bullet box's rules for the requests of its bullets: which bullets a merge joins and
	/// which text goes where, and how far an indent or outdent moves a bullet.
	/// </summary>
	public class BulletBoxRuleTests
	{
		private class Box : BulletBoxControl
		{
			public List<BulletIndentChangedEventArgs> Indents = new List<BulletIndentChangedEventArgs>();

			public Box()
			{
				OnBulletIndentChanged += delegate(object xiSender, BulletIndentChangedEventArgs xiArgs) { Indents.Add(xiArgs); };
			}

			public bool MergePrevious(int xiIndex, MergeBulletEventArgs xiArgs) { return PrepareMergePrevious(xiIndex, xiArgs); }

			public bool MergeNext(int xiIndex, MergeBulletEventArgs xiArgs) { return PrepareMergeNext(xiIndex, xiArgs); }

			public void Indent(int xiIndex, eChangeIndent xiChange) { ChangeIndent(xiIndex, xiChange); }
		}

		private static Bullet NewBullet(string xiText, int xiSortOrder, int xiIndentLevel)
		{
			Bullet lBullet = new Bullet();
			lBullet.Text = xiText;
			lBullet.SortOrder = xiSortOrder;
			lBullet.IndentLevel = xiIndentLevel;
			return lBullet;
		}

		private static Box BoxOf(params Bullet[] xiBullets)
		{
			Box lBox = new Box();
			foreach (Bullet lBullet in xiBullets)
			{
				lBox.AddBulletData(lBullet);
			}
			return lBox;
		}

		[Fact]
		public void BackspaceJoinsABulletOntoTheEndOfThePreviousOne()
		{
			Bullet lFirst = NewBullet("Alpha", 0, 0);
			Bullet lSecond = NewBullet("Beta", 1, 0);
			using (Box lBox = BoxOf(lFirst, lSecond))
			{
				MergeBulletEventArgs lArgs = new MergeBulletEventArgs();
				Assert.True(lBox.MergePrevious(1, lArgs));
				Assert.Same(lFirst, lArgs.BulletToAppend);
				Assert.Equal("Alpha", lArgs.CurrentBulletText);
				Assert.Same(lSecond, lArgs.BulletToDelete);
				Assert.Equal("Beta", lArgs.TextToAppend);
			}
		}

		[Fact]
		public void DeleteAtTheEndPullsTheNextBulletIn()
		{
			Bullet lFirst = NewBullet("Alpha", 0, 0);
			Bullet lSecond = NewBullet("Beta", 1, 1);
			using (Box lBox = BoxOf(lFirst, lSecond))
			{
				MergeBulletEventArgs lArgs = new MergeBulletEventArgs();
				Assert.True(lBox.MergeNext(0, lArgs));
				Assert.Same(lFirst, lArgs.BulletToAppend);
				Assert.Equal("Alpha", lArgs.CurrentBulletText);
				Assert.Same(lSecond, lArgs.BulletToDelete);
				Assert.Equal("Beta", lArgs.TextToAppend);
			}
		}

		[Fact]
		public void TheEndBulletsHaveNoNeighbourToMergeWith()
		{
			using (Box lBox = BoxOf(NewBullet("Alpha", 0, 0), NewBullet("Beta", 1, 0)))
			{
				Assert.False(lBox.MergePrevious(0, new MergeBulletEventArgs()));
				Assert.False(lBox.MergeNext(1, new MergeBulletEventArgs()));
			}
		}

		[Theory]
		[InlineData(0, eChangeIndent.Indent, 1)]
		[InlineData(4, eChangeIndent.Indent, 5)]
		[InlineData(3, eChangeIndent.Outdent, 2)]
		[InlineData(1, eChangeIndent.Outdent, 0)]
		public void AnIndentMovesTheBulletOneLevel(int xiLevel, eChangeIndent xiChange, int xiExpected)
		{
			Bullet lBullet = NewBullet("Alpha", 0, xiLevel);
			using (Box lBox = BoxOf(lBullet))
			{
				lBox.Indent(0, xiChange);
				BulletIndentChangedEventArgs lArgs = Assert.Single(lBox.Indents);
				Assert.Same(lBullet, lArgs.Bullet);
				Assert.Equal(xiExpected, lArgs.IndentLevel);
			}
		}

		[Theory]
		[InlineData(5, eChangeIndent.Indent)]
		[InlineData(0, eChangeIndent.Outdent)]
		public void NoIndentChangeIsAskedForPastTheLimits(int xiLevel, eChangeIndent xiChange)
		{
			using (Box lBox = BoxOf(NewBullet("Alpha", 0, xiLevel)))
			{
				lBox.Indent(0, xiChange);
				Assert.Empty(lBox.Indents);
			}
		}

		[Fact]
		public void TheBulletsCopyAsTextIndentedByTabs()
		{
			using (Box lBox = BoxOf(NewBullet("Alpha", 0, 0), NewBullet("Beta", 1, 2)))
			{
				Assert.Equal("Alpha" + Environment.NewLine + "\t\tBeta", lBox.BulletsAsTextString);
			}
		}
	}

	/// <summary>
	/// The share of a status report page that each of its parts takes.
	/// </summary>
	[Collection("DataModel")]
	public class StatusReportRatioTests : IDisposable
	{
		public void Dispose()
		{
			Interface.Instance.CloseFile();
		}

		[Fact]
		public void PartsThatOverfillThePageLeaveTheIssuesBoxNoShareRatherThanANegativeOne()
		{
			Interface.Instance.CreateNewProject(true, null);
			ProjectStatusReportRatioCIA lRatios = new ProjectStatusReportRatioCIA(null, 1, 0.25f, 0.25f, 0.5f, 0.25f, 0f);
			Assert.Equal(0.25f, lRatios.SummaryRatio);
			Assert.Equal(0.5f, lRatios.CurrentMilestonesGridRatio);
			Assert.Equal(0f, lRatios.IssuesBoxRatio);
		}
	}
}
