/*
 * A dependency-property version of the credentials control, so a host can bind user name,
 * password, method and the two security flags. The inner grid, not the control, gets the control
 * as DataContext, which leaves the control's own DataContext free for the host's bindings.
 * Selecting a method recomputes three derived flags, enables the matching credential boxes and
 * then raises AuthenticationChange. The password is mirrored between the PasswordBox, PasswordText
 * and a hidden TextBox in both directions, with a check that stops the two change handlers from
 * feeding each other forever.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using ControlLib.Extensions;

namespace ControlLib
{
    public partial class ServerCredentialsEx : UserControl
    {
        // Server Authentication method
        public static string WindowsAuthentication = "Windows Authentication";
        public static string SqlAuthentication = "SQL Server Authentication";
        public static string ActiveDirectoryIntegrated = SqlAuthenticationMethod.ActiveDirectoryIntegrated.ToString();
        public static string ActiveDirectoryPassword = SqlAuthenticationMethod.ActiveDirectoryPassword.ToString();
        public static string ActiveDirectoryInteractive = SqlAuthenticationMethod.ActiveDirectoryInteractive.ToString();

        /// <summary>
        /// These events carry no data; a handler reads UserNameText, PasswordText or the flags back
        /// from the control.
        /// </summary>
        public event EventHandler UserNameTextBoxChange;
        public event EventHandler PasswordTextBoxChange;
        public event EventHandler AuthenticationChange;

        public string AuthenticationMethodTooltip => Properties.Resources.AuthenticationMethodTooltip;

        public List<string> ServerAuthenticationMethods { get; }

        public ServerCredentialsEx()
        {
            InitializeComponent();
            this.CredentialsGrid.DataContext = this;
            this.ServerAuthenticationMethods = new List<string>(new string[] {
            ServerCredentialsEx.WindowsAuthentication,
            ServerCredentialsEx.SqlAuthentication,
            ServerCredentialsEx.ActiveDirectoryIntegrated,
            ServerCredentialsEx.ActiveDirectoryPassword,
            ServerCredentialsEx.ActiveDirectoryInteractive
            });
        }

        // UserNameText Dependency
        public static readonly DependencyProperty UserNameTextProperty =
            DependencyProperty.Register("UserNameText", typeof(string),
                typeof(ServerCredentialsEx), new FrameworkPropertyMetadata());
        /// <summary>
        /// Every dependency property here is registered with empty FrameworkPropertyMetadata: the
        /// default is the type's default (null for strings, false for bools) and no flag makes
        /// bindings two-way by default, so a host that wants typed values back must bind with
        /// Mode=TwoWay.
        /// </summary>
        public string UserNameText
        {
            get => (string)this.GetValue(UserNameTextProperty); 
            set => this.SetValue(UserNameTextProperty, value);
        }

        // PasswordText Dependency
        public static readonly DependencyProperty PasswordTextProperty =
            DependencyProperty.Register("PasswordText", typeof(string),
                typeof(ServerCredentialsEx), new FrameworkPropertyMetadata());
        /// <summary>
        /// Set from the PasswordBox on each change, so it holds the password as plain text.
        /// </summary>
        public string PasswordText
        {
            get => (string)this.GetValue(PasswordTextProperty);
            set => this.SetValue(PasswordTextProperty, value);
        }

        // PasswordTextHidden Dependency
        public static readonly DependencyProperty PasswordTextHiddenProperty =
                    DependencyProperty.Register("PasswordTextHidden", typeof(string),
                        typeof(ServerCredentialsEx), new FrameworkPropertyMetadata());
        public string PasswordTextHidden
        {
            get => (string)this.GetValue(PasswordTextHiddenProperty);
            set => this.SetValue(PasswordTextHiddenProperty, value);
        }

        // WindowsCredentials Dependency
        public static readonly DependencyProperty WindowsCredentialsProperty =
            DependencyProperty.Register("WindowsCredentials", typeof(bool),
                typeof(ServerCredentialsEx), new FrameworkPropertyMetadata());
        /// <summary>
        /// WindowsCredentials, UserNamePasswordCredentials and IsActiveDirectoryAuthentication are
        /// outputs: the selection handler overwrites them on every change of method.
        /// </summary>
        public bool WindowsCredentials
        {
            get => (bool)this.GetValue(WindowsCredentialsProperty); 
            set => this.SetValue(WindowsCredentialsProperty, value);
        }

        // UserNamePasswordCredentials Dependency
        public static readonly DependencyProperty UserNamePasswordCredentialsProperty =
            DependencyProperty.Register("UserNamePasswordCredentials", typeof(bool),
                typeof(ServerCredentialsEx), new FrameworkPropertyMetadata());
        /// <summary>
        /// True only for SQL Server Authentication; Active Directory Password also enables both
        /// boxes but leaves this false.
        /// </summary>
        public bool UserNamePasswordCredentials
        {
            get => (bool)this.GetValue(UserNamePasswordCredentialsProperty);
            set => this.SetValue(UserNamePasswordCredentialsProperty, value);
        }

        // IsEncryptedData Dependency
        public static readonly DependencyProperty IsEncryptedDataProperty =
            DependencyProperty.Register("IsEncryptedData", typeof(bool),
                typeof(ServerCredentialsEx), new FrameworkPropertyMetadata());
        /// <summary>
        /// IsEncryptedData and IsTrustServerCertificate are written in this class only by the
        /// checkbox Click handlers below.
        /// </summary>
        public bool IsEncryptedData
        {
            get => (bool)this.GetValue(IsEncryptedDataProperty);
            set => this.SetValue(IsEncryptedDataProperty, value);
        }

        // IsTrustServerCertificate Dependency
        public static readonly DependencyProperty IsTrustServerCertificateProperty =
            DependencyProperty.Register("IsTrustServerCertificate", typeof(bool), 
                typeof(ServerCredentialsEx), new FrameworkPropertyMetadata());
        public bool IsTrustServerCertificate
        {
            get => (bool)this.GetValue(IsTrustServerCertificateProperty);
            set => this.SetValue(IsTrustServerCertificateProperty, value);
        }

        // AuthenticationMethod Dependency
        public static readonly DependencyProperty AuthenticationMethodProperty =
            DependencyProperty.Register("AuthenticationMethod", typeof(string),
                typeof(ServerCredentialsEx), new FrameworkPropertyMetadata());
        /// <summary>
        /// Read by the selection handler, which compares it against the five static names; that
        /// handler can overwrite it with Windows Authentication.
        /// </summary>
        public string AuthenticationMethod
        {
            get => (string)this.GetValue(AuthenticationMethodProperty);
            set => this.SetValue(AuthenticationMethodProperty, value);
        }

        // IsActiveDirectoryAuthentication Dependency
        public static readonly DependencyProperty IsActiveDirectoryAuthenticationProperty =
            DependencyProperty.Register("IsActiveDirectoryAuthentication", typeof(bool),
                typeof(ServerCredentialsEx), new FrameworkPropertyMetadata());
        public bool IsActiveDirectoryAuthentication
        {
            get => (bool)this.GetValue(IsActiveDirectoryAuthenticationProperty);
            set => this.SetValue(IsActiveDirectoryAuthenticationProperty, value); 
        }

        /// <summary>
        /// Picks the first item once the combo box loads, which raises SelectionChanged when that
        /// changes the selection and so sets the flags and box states for the initial method.
        /// </summary>
        private void CbAuthentication_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb.Items.Count > 0)
            {
                cb.SelectedItem = cb.Items[0];
            }
        }

        /// <summary>
        /// Raises AuthenticationChange after updating the derived flags, so a handler reading
        /// WindowsCredentials, UserNamePasswordCredentials or IsActiveDirectoryAuthentication
        /// during the event sees the new values.
        /// </summary>
        private void CbAuthentication_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Also update the Authentication Properties from combox selected item
            this.WindowsCredentials = AuthenticationMethod == ServerCredentialsEx.WindowsAuthentication;
            this.UserNamePasswordCredentials = AuthenticationMethod == ServerCredentialsEx.SqlAuthentication;
            // Example: "ActiveDirectoryPassword" gives WindowsCredentials false,
            // UserNamePasswordCredentials false and IsActiveDirectoryAuthentication true; any
            // value that isn't one of the two named methods, null included, makes this flag true.
            this.IsActiveDirectoryAuthentication = !(AuthenticationMethod == ServerCredentialsEx.WindowsAuthentication
                || AuthenticationMethod == ServerCredentialsEx.SqlAuthentication);

            // For case the AuthenticationMethod is change by way other the selection Combox
            if (!string.IsNullOrEmpty(AuthenticationMethod))
            {
                // Both checkboxes become usable once any method is set; nothing here disables them
                // again.
                this.checkEncryption.SetValue(IsEnabledProperty, true);
                this.checkTrustServer.SetValue(IsEnabledProperty, true);

                // Same method-to-box table as ServerCredentials: Windows and Active Directory
                // Integrated disable both boxes, SQL Server and Active Directory Password enable
                // both, and Active Directory Interactive enables only the user name.
                if (AuthenticationMethod.Equals(ServerCredentialsEx.WindowsAuthentication))
                {
                    this.tbUsername.SetValue(IsEnabledProperty, false);
                    this.tbPassword.SetValue(IsEnabledProperty, false);
                }
                else if (AuthenticationMethod.Equals(ServerCredentialsEx.SqlAuthentication))
                {
                    this.tbUsername.SetValue(IsEnabledProperty, true);
                    this.tbPassword.SetValue(IsEnabledProperty, true);
                }
                else if (AuthenticationMethod.Equals(ServerCredentialsEx.ActiveDirectoryIntegrated))
                {
                    this.tbUsername.SetValue(IsEnabledProperty, false);
                    this.tbPassword.SetValue(IsEnabledProperty, false);
                }
                else if (AuthenticationMethod.Equals(ServerCredentialsEx.ActiveDirectoryPassword))
                {
                    this.tbUsername.SetValue(IsEnabledProperty, true);
                    this.tbPassword.SetValue(IsEnabledProperty, true);
                }
                else if (AuthenticationMethod.Equals(ServerCredentialsEx.ActiveDirectoryInteractive))
                {
                    this.tbUsername.SetValue(IsEnabledProperty, true);
                    this.tbPassword.SetValue(IsEnabledProperty, false);
                }
                else //default by windows authentication
                {
                    // An unrecognised name is replaced by Windows Authentication before the event
                    // below is raised.
                    AuthenticationMethod = ServerCredentialsEx.WindowsAuthentication;
                    this.tbUsername.SetValue(IsEnabledProperty, false);
                    this.tbPassword.SetValue(IsEnabledProperty, false);
                }
            }

            this.AuthenticationChange?.Invoke(this, new EventArgs());
        }

        private void tbUsername_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The event fires before UserNameText is updated, so a handler reading UserNameText
            // during it still sees the previous text.
            this.UserNameTextBoxChange?.Invoke(this, new EventArgs());
            this.UserNameText = this.tbUsername.Text;            
        }

        /// <summary>
        /// Assigning the hidden text box fires TbPasswordHidden_TextChanged, which leaves the
        /// PasswordBox alone when it already holds that password, so the caret stays put.
        /// </summary>
        private void tbPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // As with the user name, PasswordTextBoxChange fires before PasswordText changes. The
            // chained assignment sets PasswordText first and then the hidden text box to the same
            // string.
            this.PasswordTextBoxChange?.Invoke(this, new EventArgs());
            this.tbPasswordHidden.Text = this.PasswordText = this.tbPassword.Password;
        }

        /// <summary>
        /// Lets a new value set through PasswordText reach the PasswordBox, then moves the caret to
        /// the end so typing continues after the existing characters.
        /// </summary>
        private void TbPasswordHidden_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The comparison ends the loop: setting Password raises PasswordChanged, which writes
            // the same text back to the hidden box, and the unchanged text stops here. Example:
            // hidden text "abc" over an empty box sets Password to "abc" and puts the caret at
            // index 3.
            if (this.tbPassword.Password != this.tbPasswordHidden.Text)
            {
                this.tbPassword.Password = this.tbPasswordHidden.Text;
                this.tbPassword.Select(this.tbPassword.Password.Length, 0);
            }
        }

        private void CheckEncryption_Click(object sender, RoutedEventArgs e)
        {
            // An indeterminate checkbox reads as null and is stored as false.
            this.IsEncryptedData = this.checkEncryption.IsChecked ?? false;
        }

        private void CheckTrustServer_Click(object sender, RoutedEventArgs e)
        {
            this.IsTrustServerCertificate = this.checkTrustServer.IsChecked ?? false;
        }
    }
}
