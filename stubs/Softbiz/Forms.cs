// Replacement for the maker's shared library: the form bases that BakTracker's forms derive from.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Softbiz.Windows.Base
{
    public class FormBase : Form
    {
        static FormBase()
        {
            // Mono can't bind CheckState to a bool property without this converter.
            TypeDescriptor.AddAttributes(typeof(CheckState), new TypeConverterAttribute(typeof(CheckStateConverter)));
        }

        public FormBase()
        {
            Font = new Font("Segoe UI", 9F);
        }

        /// <summary>True: the title gets the programme name as a suffix.</summary>
        public virtual bool UseFormTextSuffix
        {
            get { return true; }
        }

        /// <summary>Applies the grid manager's saved settings to the grid.</summary>
        public void SetGrid(Grid grid)
        {
            if (Grid.Manager != null) Grid.Manager.ApplySettings(grid, Name);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (UseFormTextSuffix) Text = Text + " - " + Application.ProductName;
        }
    }

    /// <summary>Converts a CheckState from and to bool.</summary>
    public class CheckStateConverter : EnumConverter
    {
        public CheckStateConverter() : base(typeof(CheckState)) { }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(bool) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is bool) return (bool)value ? CheckState.Checked : CheckState.Unchecked;
            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(bool) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(bool)) return (CheckState)value == CheckState.Checked;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

namespace Softbiz.Windows.Csla
{
    using Softbiz.Windows.Base;

    /// <summary>The OK / Cancel / Apply dialog base that edits one bound business object.</summary>
    public class FormBaseEdit : FormBase
    {
        private readonly IContainer m_components = new Container();
        private readonly Button m_btnApply;
        private bool m_applyVisible;

        protected BindingSource bindObject;
        protected ErrorProvider ewiProvider;
        protected Panel pnlMain;
        protected Panel pnlBottomBaseDialog;

        public FormBaseEdit()
        {
            bindObject = new BindingSource(m_components);
            ewiProvider = new ErrorProvider(m_components) { ContainerControl = this, DataSource = bindObject };
            pnlMain = new Panel { Name = "pnlMain", Dock = DockStyle.Fill };
            pnlBottomBaseDialog = new Panel { Name = "pnlBottomBaseDialog", Dock = DockStyle.Bottom, Height = 35 };

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(0, 3, 6, 0) };
            m_btnApply = new Button { Name = "btnApply", Text = "&Apply", Visible = false };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel" };
            var btnOK = new Button { Name = "btnOK", Text = "OK" };
            buttons.Controls.AddRange(new Control[] { m_btnApply, btnCancel, btnOK });
            pnlBottomBaseDialog.Controls.Add(buttons);
            Controls.Add(pnlMain);
            Controls.Add(pnlBottomBaseDialog);
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            btnOK.Click += async (s, e) => await OKAsync();
            btnCancel.Click += async (s, e) =>
            {
                await RebindUIAsync(false, false);
                DialogResult = DialogResult.Cancel;
            };
            m_btnApply.Click += async (s, e) => await RebindUIAsync(true, true);
            bindObject.CurrentItemChanged += (s, e) => CurrentItemChanged();
            bindObject.ListChanged += OnBindObjectListChanged;
            SetIcon();
        }

        public object BusinessObject { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            ActivateBindings(this);
            base.OnLoad(e);
        }

        /// <summary>Mono leaves the bindings of controls on tab pages not yet shown inactive: they are bound anew once the form loads.</summary>
        private void ActivateBindings(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                foreach (Binding binding in control.DataBindings.Cast<Binding>().ToArray())
                {
                    control.DataBindings.Remove(binding);
                    control.DataBindings.Add(new Binding(binding.PropertyName, binding.DataSource, binding.BindingMemberInfo.BindingMember,
                        binding.FormattingEnabled, binding.DataSourceUpdateMode));
                }
                ActivateBindings(control);
            }
        }

        public bool ApplyVisible
        {
            get { return m_applyVisible; }
            set { m_btnApply.Visible = m_applyVisible = value; }
        }

        protected virtual void SetIcon() { }

        /// <summary>Ends the edit (saving it or not); rebinds when asked. Returns whether it succeeded.</summary>
        protected virtual Task<bool> RebindUIAsync(bool saveObject, bool rebind)
        {
            bindObject.Unbind(saveObject);
            return Task.FromResult(true);
        }

        /// <summary>Saves, then closes with OK on success; on failure the dialog stays open.</summary>
        protected virtual async Task OKAsync()
        {
            if (await RebindUIAsync(true, false)) DialogResult = DialogResult.OK;
        }

        /// <summary>Called whenever the bound object changes.</summary>
        protected virtual void OnCurrentItemChanged() { }

        private void CurrentItemChanged()
        {
            if (BusinessObject != null) OnCurrentItemChanged();
        }

        private void OnBindObjectListChanged(object sender, ListChangedEventArgs e)
        {
            // Mono neither pushes a changed property into the controls nor raises CurrentItemChanged.
            if (e.ListChangedType == ListChangedType.ItemChanged) bindObject.ResetBindings(false);
            CurrentItemChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_components.Dispose();
            base.Dispose(disposing);
        }
    }
}
