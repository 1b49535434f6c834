/*
 * Lays out labelled editors in a two-column table and maps them to and from
 * SqlConnectionProperties. SetConnPropsToControls fills the editors from stored values, and
 * GetConnPropsFromControls builds a fresh ConnectionProperties from whatever they hold. The SQL
 * authentication box decides whether user and password can be edited.
 */
using System;
using System.Windows.Forms;
using TallaRen.Timex.Common.Database;

namespace TallaRen.Timex.Common.Controls
{
    /// <summary>
    /// Edits the connection of a SQL Server database: server, database, SQL Server or Windows
    /// authentication, user and password. Each edit raises OnPropertiesChanged.
    /// </summary>
    public sealed class SQLSettXtraUserControl : UserControl
    {
        private readonly TextBox server = new TextBox();
        private readonly TextBox catalog = new TextBox();
        private readonly CheckBox authSql = new CheckBox { Text = "SQL Server authentication", AutoSize = true };
        private readonly TextBox userId = new TextBox();
        private readonly TextBox password = new TextBox { UseSystemPasswordChar = true };

        public SQLSettXtraUserControl()
        {
            // With two columns, the panel fills each row left to right, so AddRow's
            // label-then-editor order gives one row per field.
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            this.AddRow(layout, "Server", this.server);
            this.AddRow(layout, "Database", this.catalog);
            // The empty label keeps the check box in the editor column.
            this.AddRow(layout, string.Empty, this.authSql);
            this.AddRow(layout, "User", this.userId);
            this.AddRow(layout, "Password", this.password);
            this.Controls.Add(layout);

            this.authSql.CheckedChanged += (sender, e) => this.UpdateAuthentication();
            // Runs once here so that the box's initial unchecked state disables user and password.
            this.UpdateAuthentication();
        }

        public event Action OnPropertiesChanged;

        /// <summary>
        /// Null values become empty text. Setting Checked to a new value also re-enables or
        /// disables user and password.
        /// </summary>
        public void SetConnPropsToControls(SqlConnectionProperties properties)
        {
            this.server.Text = properties.DataSource ?? string.Empty;
            this.catalog.Text = properties.Catalog ?? string.Empty;
            this.authSql.Checked = properties.AuthSQL;
            this.userId.Text = properties.UserId ?? string.Empty;
            this.password.Text = properties.Password ?? string.Empty;
        }

        /// <summary>
        /// User and password are read even under Windows authentication, but ConnectionString
        /// leaves them out then.
        /// </summary>
        public ConnectionProperties GetConnPropsFromControls()
        {
            return new ConnectionProperties
            {
                SqlProperties = new SqlConnectionProperties(this.server.Text, this.userId.Text, this.password.Text, this.authSql.Checked, this.catalog.Text)
            };
        }

        private void AddRow(TableLayoutPanel layout, string label, Control control)
        {
            control.Dock = DockStyle.Fill;
            layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(control);
            control.TextChanged += (sender, e) => this.OnPropertiesChanged?.Invoke();
            // Ticking a check box does not change its Text, so its CheckedChanged event must raise
            // the notification too.
            if (control is CheckBox checkBox)
                checkBox.CheckedChanged += (sender, e) => this.OnPropertiesChanged?.Invoke();
        }

        private void UpdateAuthentication()
        {
            this.userId.Enabled = this.password.Enabled = this.authSql.Checked;
        }
    }
}
