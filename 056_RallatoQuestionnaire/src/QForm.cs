using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Questionnaire.Questions;
using Rallato.Questionnaire.Responses;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// Fills in a questionnaire: one row per answer of each question (a question's Response* properties,
    /// e.g. a patient question's name and address fields), the current answer editable as text (dates,
    /// numbers and yes/no are read back in their own type), the form's page beside it. OK saves: a new
    /// response set is saved as a new submission, an edited one is updated.
    /// </summary>
    public class QForm : Form
    {
        private readonly EQUsabilityMode _mode;
        private readonly ResponseSet _responseSet;
        private readonly HTTPManager _httpManager;
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly WebBrowser _browser = new WebBrowser { Dock = DockStyle.Fill };
        private readonly List<Answer> _answers = new List<Answer>();
        private int _cachedKey;

        private class Answer
        {
            public Question Question;
            public PropertyInfo Property;
        }

        public QForm(EQUsabilityMode mode, ResponseSet responseSet, string identifier, HTTPManager httpManager)
        {
            _mode = mode;
            _responseSet = responseSet;
            _httpManager = httpManager;
            Text = (mode == EQUsabilityMode.New ? "New Responses - " : "Edit Responses - ") + responseSet.QuestionnaireName
                + (string.IsNullOrEmpty(identifier) ? string.Empty : " - " + identifier);
            Size = new Size(1100, 720);
            StartPosition = FormStartPosition.CenterParent;

            _grid.Columns.Add("Question", "Question");
            _grid.Columns.Add("Answer", "Answer");
            _grid.Columns[0].ReadOnly = true;
            foreach (Question question in responseSet.Questions)
            {
                foreach (PropertyInfo property in question.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!typeof(Response).IsAssignableFrom(property.PropertyType) || !property.CanWrite || property.GetIndexParameters().Length > 0
                        || property.Name.EndsWith("OrDefault", StringComparison.Ordinal))
                        continue;
                    _answers.Add(new Answer { Question = question, Property = property });
                    string label = property.Name == "Response" ? question.QuestionText : question.QuestionText + " - " + property.Name;
                    _grid.Rows.Add(label, AnswerText(property.GetValue(question)));
                }
            }

            var split = new SplitContainer { Dock = DockStyle.Fill };
            Load += (s, e) => split.SplitterDistance = split.Width / 2;
            split.Panel1.Controls.Add(_grid);
            split.Panel2.Controls.Add(_browser);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK" };
            ok.Click += Ok_Click;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(split);
            Controls.Add(buttons);
            CancelButton = cancel;
            _cachedKey = _httpManager.ShowHTML(responseSet, _browser, 0, true);
        }

        private static string AnswerText(object response)
        {
            if (response == null)
                return string.Empty;
            PropertyInfo value = response.GetType().GetProperty("Value");
            object v = value != null ? value.GetValue(response) : response;
            if (v is DateTime date)
                return date == DateTime.MinValue ? string.Empty : date.ToShortDateString();
            if (v is IEnumerable<int> list)
                return string.Join(",", list);
            return Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        /// <summary>A new response of the property's type for the text typed, or null when the text does not read as that type.</summary>
        private static object NewResponse(Type responseType, string text, short type)
        {
            foreach (ConstructorInfo ctor in responseType.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                ParameterInfo[] p = ctor.GetParameters();
                if (p.Length == 0 || p.Length > 2 || (p.Length == 2 && p[1].ParameterType != typeof(short)))
                    continue;
                Type valueType = p[0].ParameterType;
                if (valueType == typeof(short) && p.Length == 1 && responseType != typeof(ResponseShort))
                    continue;
                object value;
                try
                {
                    if (valueType == typeof(string))
                        value = text;
                    else if (valueType == typeof(bool))
                        value = text.Equals("yes", StringComparison.OrdinalIgnoreCase) || text.Equals("true", StringComparison.OrdinalIgnoreCase) || text == "1";
                    else if (valueType == typeof(DateTime))
                        value = string.IsNullOrWhiteSpace(text) ? DateTime.MinValue : DateTime.Parse(text, CultureInfo.CurrentCulture);
                    else if (valueType == typeof(decimal) || valueType == typeof(int) || valueType == typeof(short))
                        value = Convert.ChangeType(string.IsNullOrWhiteSpace(text) ? "0" : text, valueType, CultureInfo.CurrentCulture);
                    else
                        continue;
                }
                catch (FormatException)
                {
                    return null;
                }
                catch (OverflowException)
                {
                    return null;
                }
                return ctor.Invoke(p.Length == 2 ? new[] { value, (object)type } : new[] { value });
            }
            return null;
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            _grid.EndEdit();
            for (int i = 0; i < _answers.Count; i++)
            {
                Answer answer = _answers[i];
                string text = Convert.ToString(_grid.Rows[i].Cells[1].Value) ?? string.Empty;
                var old = answer.Property.GetValue(answer.Question) as Response;
                if (text == AnswerText(old))
                    continue;
                object response = NewResponse(answer.Property.PropertyType, text.Trim(), old != null ? old.ResponseType : (short)answer.Question.Type);
                if (response == null)
                {
                    _grid.CurrentCell = _grid.Rows[i].Cells[1];
                    MessageBox.Show(this, "\"" + text + "\" is not a valid answer for \"" + _grid.Rows[i].Cells[0].Value + "\".", "Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                ((Response)response).hasChanged = true;
                answer.Property.SetValue(answer.Question, response);
            }
            bool saved = _mode == EQUsabilityMode.New ? _responseSet.Save() : _responseSet.Update();
            if (!saved)
            {
                MessageBox.Show(this, "The responses could not be saved.", "Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _httpManager.RemoveCache(_cachedKey);
            base.OnFormClosed(e);
        }

        public static DialogResult ShowQForm(EQUsabilityMode mode, ResponseSet responseSet, string identifier, HTTPManager httpManager, out ResponseSet resultResponseSet)
        {
            using (var form = new QForm(mode, responseSet, identifier, httpManager))
            {
                DialogResult result = form.ShowDialog();
                resultResponseSet = result == DialogResult.OK ? responseSet : null;
                return result;
            }
        }
    }
}
