/*
 * A modal picker for the MO2 data folder. Browse opens a system folder dialog, and a path that
 * UserConfigManager.ValidateMO2Directory accepts is stored in ProvidedPath and closes the window
 * with a true result.
 */
namespace SL_Anim_Toggle_Tool
{
    using Microsoft.Win32;
    using SL_Anim_Toggle_Tool.Services;
    using System.Windows;

    public partial class InputMODirectoryWindowDialogue : Window
    {
        public string ProvidedPath { get; private set; }

        public InputMODirectoryWindowDialogue()
        {
            InitializeComponent();
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            OpenFolderDialog dialog = new OpenFolderDialog
            {
                Title = "Select MO2 Data Directory",
                InitialDirectory = "C:\\"
            };

            if (dialog.ShowDialog() == true)
            {
                string selectedPath = dialog.FolderName;
                if (UserConfigManager.ValidateMO2Directory(selectedPath))
                {
                    ProvidedPath = selectedPath;
                    // Setting DialogResult closes a window shown with ShowDialog. A rejected path
                    // leaves the window open and ProvidedPath unchanged.
                    DialogResult = true;
                }
                // The text box shows the chosen folder whether or not it passed validation.
                PathTextBox.Text = dialog.FolderName;
            }
        }
    }
}
