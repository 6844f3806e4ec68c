using System;
using System.ComponentModel;
using System.Globalization;
using ILOG.Views.Internal.Expressions;
using ILOG.Views.Windows.Forms;
using Xunit;

namespace TalraBex.Tests
{
    /// <summary>
    /// The expression evaluator of ILOG.Views.Internal.Expressions, which the row filters of the
    /// ILOG tables rest on: operator precedence and grouping, variables, functions, formats and
    /// the parse errors.
    /// </summary>
    public class ILOGExpressionTests
    {
        private static object Eval(string text, IEvaluationContext context = null)
        {
            IEvaluationNode node;
            return new Expression(text).Eval(context ?? new DefaultEvaluationContext(), out node);
        }

        [Theory]
        [InlineData("1 + 2 * 3", 7.0)]
        [InlineData("2 * 3 + 4", 10.0)]
        [InlineData("(1 + 2) * 3", 9.0)]
        [InlineData("10 - 4 - 3", 3.0)]
        [InlineData("10 - 2 * 3 - 4", 0.0)]
        [InlineData("1 + 2 * 3 ^ 2 - 4 / 2", 17.0)]
        [InlineData("2 * 3 ^ 2 * 2", 36.0)]
        [InlineData("-2 + 5", 3.0)]
        [InlineData("2 ^ 3", 8.0)]
        [InlineData("7 % 4", 3.0)]
        public void Arithmetic_FollowsPrecedenceAndGroupsLeftToRight(string text, double expected)
        {
            Assert.Equal(expected, new Expression(text).EvalDouble(null), 10);
        }

        [Fact]
        public void Comparisons_LogicAndConditions_GiveBooleansAndBranches()
        {
            Assert.True(new Expression("1 < 2 && 3 >= 3").EvalBoolean(null));
            Assert.False(new Expression("1 == 2 || !(2 != 3)").EvalBoolean(null));
            Assert.Equal("yes", Eval("1 < 2 ? 'yes' : 'no'"));
            Assert.Equal("no", Eval("1 > 2 ? 'yes' : 'no'"));
        }

        [Fact]
        public void Variables_ComeFromGlobalsAndFromTheContextObject()
        {
            DefaultEvaluationContext globals = new DefaultEvaluationContext();
            globals.AddGlobalVariable("zoom", 3.0);
            Assert.Equal(6.0, new Expression("$zoom * 2").EvalDouble(globals));

            ObjectEvaluationContext row = new ObjectEvaluationContext(new Version(4, 7));
            Assert.Equal(11, new Expression("Major + Minor").EvalInteger(row));

            Assert.Throws<FormatException>(() => Eval("$unknown + 1", globals));
        }

        [Fact]
        public void TextJoinsAndBuiltInFunctionsEvaluate()
        {
            Assert.Equal("a1", Eval("'a' + 1"));
            Assert.Equal(5.0, Convert.ToDouble(Eval("MAX(1, 5, 3)")));
            Assert.Equal("HELLO", Eval("UPPER(\"hello\")"));
            Assert.Equal(3.0, Convert.ToDouble(Eval("LEN('abc')")));
            Assert.Equal(3.0, Convert.ToDouble(Eval("SQRT(9)")));
        }

        [Fact]
        public void FormatsAndDateLiterals_UseTheContextFormat()
        {
            DefaultEvaluationContext context = new DefaultEvaluationContext();
            context.FormatInfo = CultureInfo.InvariantCulture;
            context.AddGlobalVariable("x", 1.5);
            Assert.Equal("1.50", new Expression("{$x:0.00}").EvalString(context));
            Assert.Equal(new DateTime(2020, 1, 3), Eval("#2020-01-02# + #1.00:00:00#"));
        }

        [Fact]
        public void IntegerEvaluation_TruncatesTowardZero()
        {
            Assert.Equal(2, new Expression("2.9").EvalInteger(null));
            Assert.Equal(-2, new Expression("-2.9").EvalInteger(null));
        }

        [Fact]
        public void ConstantState_DependsOnVariables()
        {
            Assert.True(new Expression("1 + 2").IsConstant);
            Assert.False(new Expression("$a + 1").IsConstant);
        }

        [Fact]
        public void AConditionWhoseChosenBranchFails_PassesTheErrorOn()
        {
            Assert.Throws<FormatException>(() => Eval("1 < 2 ? $unknown : 'no'"));
        }

        [Theory]
        [InlineData("MAX(1, 2")]
        [InlineData("1 + * 2")]
        [InlineData("1 ? 2")]
        public void MalformedText_FailsToParse_AndStaysFailed(string text)
        {
            Expression e = new Expression(text);
            Assert.Throws<FormatException>(() => e.Parse());
            Assert.Equal(Expression.ParseState.Error, e.State);
            IEvaluationNode node;
            Assert.Throws<FormatException>(() => e.Eval(null, out node));
        }
    }

    /// <summary>
    /// The node images of the tree column of the ILOG tree table, taken from its ImageList.
    /// </summary>
    public class ILOGTreeColumnTests
    {
        [Fact]
        public void AnEmptyImageList_GivesNoNodeImages()
        {
            using (System.Windows.Forms.ImageList images = new System.Windows.Forms.ImageList())
            {
                TreeColumn column = new TreeColumn();
                column.ImageList = images;
                column.CollapsedImageIndex = 0;
                column.ExpandedImageIndex = 1;
                column.LeafImageIndex = 2;

                Assert.Null(column.CollapsedImage);
                Assert.Null(column.ExpandedImage);
                Assert.Null(column.LeafImage);
            }
        }
    }

    /// <summary>
    /// The default tree model of the ILOG tree table: a child must be of its parent's type.
    /// </summary>
    public class ILOGTreeModelTests
    {
        [Fact]
        public void AChildOfAnotherType_IsRefused_AndLeavesTheModelAsItWas()
        {
            DefaultTreeModel model = new DefaultTreeModel();
            model.Add(null, "a");
            int events = 0;
            model.TreeModelChanged += delegate { events++; };
            Assert.Throws<NotSupportedException>(() => model.AddRange("a", new object[] { "b", 1 }));
            Assert.Equal(0, model.GetChildCount("a"));
            Assert.False(model.Contains("b"));
            Assert.Equal(0, events);

            // A string's Length is an int, so its child-property subtree is refused too.
            DefaultTreeModel byLength = new DefaultTreeModel();
            byLength.ChildProperty = "Length";
            Assert.Throws<NotSupportedException>(() => byLength.Add(null, "cd"));
            Assert.Equal(0, byLength.GetChildCount(null));
            Assert.False(byLength.Contains("cd"));
        }
    }

    /// <summary>
    /// The ILOG component licence check: without a key, a licence resource or a registry entry
    /// the provider grants nothing.
    /// </summary>
    public class ILOGLicenceTests
    {
        private sealed class Provider : ILOG.Views.ILOGWinFormsLicenseProvider
        {
            public void Check(Type type, string key)
            {
                ValidateLicenseKey(type, key, true);
            }
        }

        [Fact]
        public void ValidatingTheTable_WithoutAKey_IsRefused()
        {
            Assert.Throws<LicenseException>(() => LicenseManager.Validate(typeof(TreeTable), null));
        }

        [Fact]
        public void Provider_WithoutAKey_GrantsNoLicence()
        {
            Provider provider = new Provider();
            Assert.Null(provider.GetLicense(LicenseManager.CurrentContext, typeof(TreeTable), null, false));
            Assert.Throws<LicenseException>(() =>
                provider.GetLicense(LicenseManager.CurrentContext, typeof(TreeTable), null, true));
        }

        [Theory]
        [InlineData("")]
        [InlineData("not a key")]
        [InlineData("be ff")]
        public void AnyOfferedKeyText_IsRefused(string key)
        {
            Assert.Throws<LicenseException>(() => new Provider().Check(typeof(TreeTable), key));
        }
    }
}
