/*
 * Orders TreeView nodes for sorting: nodes at depth 2 are compared as dates parsed with the
 * registry's date format under the invariant culture, while other nodes are compared by their
 * text, and any exception during date comparison falls back to text comparison.
 */
using CatCommon.CatRegistry;
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace CatDataCollector.DataFilterForm
{
    /// <summary>
    /// TreeNodeを引数にしたSortメソッドに渡す比較子
    /// </summary>
    public class DataFilterTreeViewComparer : IComparer
    {
        public DataFilterTreeViewComparer()
        {
        }

        /// <summary>
        /// XとYを比較し、その相対順序を示す値を返します。
        /// </summary>
        /// <param name="x">比較する 1 番目のオブジェクト。</param>
        /// <param name="y">比較する 2 番目のオブジェクト。</param>
        /// <returns>
        /// X が Y より小さい場合は負の整数、X が Y と等しい場合は 0、X が Y より大きい場合は正の整数を返します。
        /// </returns>
        public int Compare(object x, object y)
        {
            int retvalue = -1;

            TreeNode crntNode = x as TreeNode;
            TreeNode prvNode = y as TreeNode;

            try
            {
                //日付のレベルのとき
                if (crntNode.Level == 2)
                {
                    string format = string.Empty;
                    // The format is read from the registry again on every comparison.
                    CatRegistry.Instance.GetDateFormat(ref format);
                    // Only x's level picks the branch; text that doesn't match the format throws
                    // and lands in the catch.
                    DateTime dtCrntNode = DateTime.ParseExact(crntNode.Text, format, System.Globalization.CultureInfo.InvariantCulture);
                    DateTime dtPrvNode = DateTime.ParseExact(prvNode.Text, format, System.Globalization.CultureInfo.InvariantCulture);
                    retvalue = DateTime.Compare(dtCrntNode, dtPrvNode);
                }
                else
                {
                    // This is a culture-sensitive string comparison of the two node texts.
                    retvalue = string.Compare(crntNode.Text, prvNode.Text);
                }
            }
            catch
            {
                // Parse failures are ordered by text, not by date.
                retvalue = string.Compare(crntNode.Text, prvNode.Text);
            }

            return retvalue;
        }
    }
}
