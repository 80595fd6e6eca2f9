// Replacement for the maker's shared library: extensions and helpers that BakTracker calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Csla;
using Microsoft.Win32;
using Softbiz.Windows.Csla;

namespace Softbiz.Business
{
    public static class BusinessExtensions
    {
        /// <summary>Logs the exception on the standard error.</summary>
        public static void Dump(this Exception ex)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("s") + " " + ex);
        }

        public static bool IsEmpty(this Guid id)
        {
            return id == Guid.Empty;
        }
    }

    public static class SqlHelper
    {
        public static List<string> GetDatabaseNames(string connectionString)
        {
            var names = new List<string>();
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand("SELECT name FROM sys.databases ORDER BY name", connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                    while (reader.Read()) names.Add(reader.GetString(0));
            }
            return names;
        }

        public static bool DatabaseExists(string connectionString, string databaseName)
        {
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand("SELECT COUNT(*) FROM sys.databases WHERE name = @name", connection))
            {
                command.Parameters.AddWithValue("@name", databaseName);
                connection.Open();
                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }
    }

    public static class DatabaseHelper
    {
        /// <summary>The local SQL Server instance names from the registry; null when none can be read.</summary>
        public static string[] TryGetLocalInstanceNames()
        {
            try
            {
                using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL"))
                {
                    if (key == null) return null;
                    return key.GetValueNames()
                        .Select(n => n == "MSSQLSERVER" ? Environment.MachineName : Environment.MachineName + @"\" + n)
                        .ToArray();
                }
            }
            catch (Exception ex)
            {
                ex.Dump();
                return null;
            }
        }
    }

    public static class NumberHelper
    {
        private static readonly string[] s_names = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten" };

        /// <summary>"Three" for 3; numbers past ten are written in digits.</summary>
        public static string GetZeroToTenFriendlyName(int number)
        {
            return number >= 0 && number <= 10 ? s_names[number] : number.ToString();
        }
    }
}

namespace Softbiz.Windows
{
    using Softbiz.Business;

    public static class WindowsExtensions
    {
        /// <summary>Makes the form smaller than the owner and centres it over the owner.</summary>
        public static void SetAsCentredSmallerDialog(this Form form, Form owner)
        {
            form.StartPosition = FormStartPosition.Manual;
            form.Size = new Size(owner.Width * 4 / 5, owner.Height * 4 / 5);
            form.Location = new Point(owner.Left + owner.Width / 10, owner.Top + owner.Height / 10);
        }

        public static ToolStripMenuItem Add(this ToolStripItemCollection items, Button button, ToolTip toolTip, EventHandler handler)
        {
            var item = new ToolStripMenuItem(toolTip.GetToolTip(button), button.Image, handler);
            item.Enabled = button.Enabled;
            button.EnabledChanged += (s, e) => item.Enabled = button.Enabled;
            items.Add(item);
            return item;
        }

        public static ToolStripMenuItem Add(this ToolStripItemCollection items, Button button, EventHandler handler)
        {
            var item = items.Add(button, new ToolTip(), handler);
            item.Text = button.Text;
            return item;
        }

        public static void Bind(this Control control, BindingSource bindingSource, IPropertyInfo property)
        {
            control.DataBindings.Add("Text", bindingSource, property.Name, true, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>Ends the edit of the bound object: writes the controls' values first when saving.</summary>
        public static void Unbind(this BindingSource bindingSource, bool saveObject)
        {
            if (saveObject)
            {
                foreach (Binding binding in bindingSource.CurrencyManager.Bindings) binding.WriteValue();
                bindingSource.EndEdit();
            }
            else
                bindingSource.CancelEdit();
        }

        /// <summary>Binds the list and filters it by the property as the user types in the search box.</summary>
        public static void BindUI<C>(this BindingSource bindingSource, IList<C> list, IPropertyInfo property, Grid grid, SearchBox searchBox)
        {
            var descriptor = TypeDescriptor.GetProperties(typeof(C))[property.Name];
            searchBox.Filter = () =>
            {
                string text = searchBox.Text.Trim();
                // Mono binds the grid's columns only when its data source is set, and throws when the
                // list shrinks under a grid whose current cell is on a row that is gone.
                grid.DataSource = null;
                bindingSource.DataSource = text.Length == 0 ? list : new BindingList<C>(list
                    .Where(i => Convert.ToString(descriptor.GetValue(i)).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                    .ToList());
                grid.DataSource = bindingSource;
                // .NET raises CurrentChanged when the list is reset to no items; Mono does not.
                if (bindingSource.Count == 0)
                    typeof(BindingSource).GetMethod("OnCurrentChanged", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(bindingSource, new object[] { EventArgs.Empty });
            };
            searchBox.Filter();
        }
    }

    public static class FormMessage
    {
        public static void ShowError(Exception ex)
        {
            ShowError(ex.Message, "Error", ex);
        }

        public static void ShowError(string message, string caption, Exception ex)
        {
            ex.Dump();
            if (ex.Message != message) message += Environment.NewLine + Environment.NewLine + ex.Message;
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    public static class UIHelper
    {
        public static bool ShowConfirmDeleteMessageBox(string itemType, object item)
        {
            return Confirm(string.Format("Delete the {0} \"{1}\"?", itemType.ToLower(), item), itemType);
        }

        public static bool ShowConfirmDeleteMessageBox(string itemsType, int count)
        {
            return Confirm(string.Format("Delete these {0} {1}?", count, itemsType.ToLower()), itemsType);
        }

        private static bool Confirm(string text, string caption)
        {
            return MessageBox.Show(text, "Delete " + caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>Opens a connection; says so on success when asked; shows the error and returns false on failure.</summary>
        public static bool TestDatabaseConnection(string connectionString, bool showSuccessMessage = true)
        {
            try
            {
                using (var connection = new SqlConnection(connectionString))
                    connection.Open();
            }
            catch (Exception ex)
            {
                FormMessage.ShowError("The database connection failed.", "Test connection", ex);
                return false;
            }
            if (showSuccessMessage)
                MessageBox.Show("The database connection succeeded.", "Test connection", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }
    }

    public static class ProcessHelper
    {
        /// <summary>Opens the folder, or the folder that holds the file, with the desktop's opener.</summary>
        public static bool TryOpenFileLocation(string path)
        {
            return TryOpen(System.IO.File.Exists(path) ? System.IO.Path.GetDirectoryName(path) : path);
        }

        public static bool TryOpenWebsite(string url)
        {
            return TryOpen(url);
        }

        private static bool TryOpen(string target)
        {
            try
            {
                // Mono's shell execute no longer reaches xdg-open, the desktop's opener: it is run directly.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    Process.Start(new ProcessStartInfo("xdg-open", "\"" + target + "\"") { UseShellExecute = false });
                else
                    Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
                return true;
            }
            catch (Exception ex)
            {
                ex.Dump();
                return false;
            }
        }
    }
}
