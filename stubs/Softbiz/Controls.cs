// Replacement for the maker's shared library: the styled controls that BakTracker's forms declare in
// System.Windows.Forms, each the plain Windows Forms control with the members the forms set.
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace System.Windows.Forms
{
    public class LblLabel : Label { }

    public class LblHeadingMed : Label { }

    public class BtnButton : Button { }

    public class CboComboBox : ComboBox { }

    public class CtlRadioButton : RadioButton { }

    public class LnkLabel : LinkLabel { }

    public class SpltContainer : SplitContainer { }

    public class TxtTextBox : TextBox
    {
        /// <summary>An editable box takes typing; one that is not is read-only.</summary>
        public bool Editable
        {
            get { return !ReadOnly; }
            set { ReadOnly = !value; }
        }
    }

    public class BtnLightweight : Button
    {
        private bool m_isLightweight;

        /// <summary>A lightweight button is flat, with no border.</summary>
        public bool IsLightweight
        {
            get { return m_isLightweight; }
            set
            {
                m_isLightweight = value;
                FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard;
                FlatAppearance.BorderSize = value ? 0 : 1;
            }
        }
    }

    /// <summary>A NumericUpDown that shows a text instead of some values, e.g. "(Never)" at 0.</summary>
    public class CtlNumericUpDownDisplayValue : NumericUpDown
    {
        private readonly Dictionary<int, string> m_displayValues = new Dictionary<int, string>();

        public void AddDisplayValue(string text, int value)
        {
            m_displayValues[value] = text;
            UpdateEditText();
        }

        protected override void UpdateEditText()
        {
            string text;
            if (m_displayValues != null && m_displayValues.TryGetValue((int)Value, out text))
                Text = text;
            else
                base.UpdateEditText();
        }

        protected override void ValidateEditText()
        {
            if (!m_displayValues.ContainsValue(Text)) base.ValidateEditText();
        }
    }

    /// <summary>Says which dropped files or folders are taken.</summary>
    public class FileDragDropper : Component
    {
        /// <summary>Extensions without the dot; "\" stands for a folder.</summary>
        public string[] AllowedFileTypes { get; set; }

        public bool DropOnText { get; set; }

        public bool IsAllowed(string path)
        {
            if (AllowedFileTypes == null) return true;
            if (Directory.Exists(path)) return AllowedFileTypes.Contains(@"\");
            string extension = Path.GetExtension(path).TrimStart('.');
            return File.Exists(path) && AllowedFileTypes.Any(t => string.Equals(t, extension, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The first dropped path that is allowed, or null.</summary>
        public string GetAllowedPath(IDataObject data)
        {
            var paths = data.GetData(DataFormats.FileDrop) as string[];
            return paths == null ? null : paths.FirstOrDefault(IsAllowed);
        }
    }
}
