/*
 * Replaces placeholder texts on a form with localized strings. The form's title and the Text of
 * each label, button, check box and tab page found by a recursive walk of the control tree are
 * read, and any text wrapped in braces is treated as a key. The key inside the braces goes through
 * Localization.Localize, each "{app}" in the result becomes the application name from the
 * parameters, and the string is written back through a setter compiled from the same property
 * expression.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace ErrorReporter.ReportWindow
{
    public static class FormLocalization
    {
        public static void LocalizeForm(Form form, ErrorReportParameters parameters)
        {
            void LocalizeString(Expression<Func<string>> getter)
            {
                var val = getter.Compile()();

                // Only values shaped like "{title}" are changed; plain text is left untouched. For
                // "{title}", Substring(1, 7 - 2) yields the key "title".
                if (val.StartsWith("{") && val.EndsWith("}"))
                {
                    var setter = SetterOfLambda(getter);

                    var localized = Localization.Localize(val.Substring(1, val.Length - 2));
                    localized = localized.Replace("{app}", parameters.Application);

                    setter(localized);
                }
            }

            LocalizeString(() => form.Text);

            foreach (var label in GetAllControls<Label>(form)) LocalizeString(() => label.Text);
            foreach (var button in GetAllControls<Button>(form)) LocalizeString(() => button.Text);
            foreach (var checkbox in GetAllControls<CheckBox>(form)) LocalizeString(() => checkbox.Text);
            foreach (var tabPage in GetAllControls<TabPage>(form)) LocalizeString(() => tabPage.Text);
        }

        private static IEnumerable<TControl> GetAllControls<TControl>(Form form) where TControl : System.Windows.Forms.Control
        {
            var controls = new List<TControl>();

            void AddToList(System.Windows.Forms.Control control)
            {
                // Recursion stops at a match, so the children of a matched control are never
                // searched.
                if (control is TControl match)
                {
                    controls.Add(match);
                    return;
                }

                if (control.HasChildren)
                {
                    foreach (var child in control.Controls)
                    {
                        AddToList((System.Windows.Forms.Control)child);
                    }
                }
            }

            AddToList(form);

            return controls;
        }

        internal static Action<string> SetterOfLambda(Expression<Func<string>> getter)
        {
            // The lambda body must be a property access such as () => label.Text. The captured
            // control stays inside that expression, so the compiled Assign writes to the same
            // control that was read.
            var memberExpression = getter.Body as MemberExpression;

            var paramExpr = Expression.Parameter(typeof(string));
            return Expression.Lambda<Action<string>>(Expression.Assign(memberExpression, paramExpr), paramExpr).Compile();
        }
    }
}
