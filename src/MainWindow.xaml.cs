/*
 * Builds the whole main window in code: a header section with the MO2 directory, write and refresh
 * buttons, search bar and tag mode selector, then one expander per animation set listing its
 * animations. PaintInterface initializes config, source files and user data before rebuilding the
 * header. PaintAnimationList rebuilds only the expanders, so search and mode changes reload
 * nothing. Each checkbox or tag edit writes straight into the shared SLALUserDataManager data and
 * saves it, but the mod is only written by the Write Toggles button. currentSearchString and
 * _tagEditingModeE survive repaints and drive the filter and the editor type.
 */
using SL_Anim_Toggle_Tool.Model;
using SL_Anim_Toggle_Tool.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SL_Anim_Toggle_Tool
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Text of the search box, kept in a field so a rebuilt search box starts with it and so
        /// the toggle buttons and the list filter read the same value. It changes on every
        /// keystroke, but the list is only refiltered by Search, the toggle buttons or a repaint.
        /// </summary>
        private string currentSearchString = "";
        /// <summary>
        /// Tag editor shown in the list. It starts at the enum's default value and is changed only
        /// by the mode dropdown.
        /// </summary>
        private TagEditingModeE _tagEditingModeE;

        /// <summary>
        /// Expanders added by the last PaintAnimationList call, so the next call can take out just
        /// those and leave the header controls in SectionsPanel.
        /// </summary>
        private List<UIElement> animListsElements = new List<UIElement>();

        public MainWindow()
        {
            InitializeComponent();
            ResizeMode = ResizeMode.CanResizeWithGrip;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Width = 1000;
            // The handlers are registered before the first paint, so exceptions raised while
            // loading files from here on reach the log.
            CrashLogger.Initialize(this);
            // The first paint is a full one because the config and user data must be initialized
            // before the list reads them.
            FullPaint();
        }

        /// <summary>
        /// Section at the top of the window that displays the MO2 base directory.
        /// </summary>
        private void displayShowSaveDirectory()
        {
            // Children dock left in the order they are added. With LastChildFill the directory
            // text takes the remaining width.
            DockPanel topDiv = new DockPanel()
            {
                LastChildFill = true,
                Margin = new Thickness(0, 5, 0, 0)
            };

            Button selectDirectoryButton = new Button()
            {
                Content = "Select Directory",
                Margin = new Thickness(0, 5, 0, 15),
                VerticalAlignment = VerticalAlignment.Center
            };
            selectDirectoryButton.Click += SelectDirectory_Click;

            TextBlock staticText = new TextBlock()
            {
                Text = "MO2 Base Directory:",
                Padding = new Thickness(5, 0, 5, 10),
                VerticalAlignment = VerticalAlignment.Center,
                FontWeight = FontWeights.Bold,
            };

            // Shows the directory held by the config after InitializeConfigData. It changes only
            // on the next full repaint.
            TextBlock dynamicText = new TextBlock()
            {
                Text = UserConfigManager.ConfigDataInstance.MO2ModDirectory,
                Padding = new Thickness(0, 0, 5, 10),
                VerticalAlignment = VerticalAlignment.Center
            };

            topDiv.Children.Add(selectDirectoryButton);
            topDiv.Children.Add(staticText);
            topDiv.Children.Add(dynamicText);

            SectionsPanel.Children.Add(topDiv);

            Separator separator = new Separator
            {
                Margin = new Thickness(0, 0, 0, 10),
                Height = 1,
                Background = Brushes.Black
            };
            SectionsPanel.Children.Add(separator);
        }

        /// <summary>
        /// Displays a refresh button for the animation list.
        /// </summary>
        private void displayRefreshMods()
        {
            Button refreshModsAnimButton = new Button
            {
                Content = "Refresh Anim List",
                Margin = new Thickness(0, 5, 0, 15)
            };
            // Refresh runs FullPaint rather than PaintAnimationList, so config, SLAL source files
            // and user data are all initialized again before the list is rebuilt.
            refreshModsAnimButton.Click += delegate { FullPaint(); };
            SectionsPanel.Children.Add(refreshModsAnimButton);
        }

        /// <summary>
        /// Displays a button that allows the user to write the saveOverwrites mod.
        /// </summary>
        private void displaySaveOverwriteButton()
        {
            Button writeToggles = new Button
            {
                Content = "Write Toggles to Overwrite Mod",
                Margin = new Thickness(0, 5, 0, 15)
            };
            // Only this button builds the output mod. Toggles and tags are saved as they change
            // but are not written into the mod until it is clicked.
            writeToggles.Click += WriteOverwritesToMod_Click;
            SectionsPanel.Children.Add(writeToggles);
        }

        /// <summary>
        /// Displays a textbox that allows the user to search for a specific string in the animation names.
        /// Also houses the toggle on/off buttons
        /// </summary>
        private void displaySearchString()
        {
            DockPanel searchStringPanel = new DockPanel
            {
                LastChildFill = true,
                Margin = new Thickness(0, 5, 0, 15)
            };

            // dock left
            Button ToggleOnButton = new Button
            {
                Content = "Enable All",
                Width = 100,
                Margin = new Thickness(0, 0, 5, 0),
                ToolTip = "Enables all animations that contains whatever is in the search box. (if blank, it will enable all animations)"
            };
            // Uses the same case-insensitive filter as the list and also reaches animations inside
            // collapsed sections. For example, the search "kiss" enables "Kissing 01" but not "Hug
            // 01".
            ToggleOnButton.Click += (sender, args) =>
            {
                foreach (var sectionKv in SLALUserDataManager.SLALUserDataInstance.UserAnimationSetData)
                {
                    foreach (var animationData in sectionKv.Value.AnimationData)
                    {
                        // A blank search means every animation is enabled, the same filter as the
                        // list repaint in PaintAnimationList.
                        if (string.IsNullOrWhiteSpace(currentSearchString) || animationData.Value.AnimationName.Contains(currentSearchString, StringComparison.OrdinalIgnoreCase))
                            animationData.Value.Toggled = true;
                    }
                }
                // Saves once after the whole loop, then repaints the list so the checkboxes show
                // the new values.
                SLALUserDataManager.SaveSlalToggledUserData();
                PaintAnimationList();
            };

            Button ToggleOffButton = new Button
            {
                Content = "Disable All",
                Width = 100,
                Margin = new Thickness(0, 0, 5, 0),
                ToolTip = "Disables all animations that contains whatever is in the search box. (if blank, it will disable all animations)"
            };
            // Same as Enable All but sets Toggled to false for every matching animation.
            ToggleOffButton.Click += (sender, args) =>
            {
                foreach (var sectionKv in SLALUserDataManager.SLALUserDataInstance.UserAnimationSetData)
                {
                    foreach (var animationData in sectionKv.Value.AnimationData)
                    {
                        if (string.IsNullOrWhiteSpace(currentSearchString) || animationData.Value.AnimationName.Contains(currentSearchString, StringComparison.OrdinalIgnoreCase))
                            animationData.Value.Toggled = false;
                    }
                }
                SLALUserDataManager.SaveSlalToggledUserData();
                PaintAnimationList();
            };

            // dock right
            Button searchButton = new Button
            {
                Content = "Search Name",
                Width = 100,
                Margin = new Thickness(10, 0, 5, 0),
            };
            // Typing only updates currentSearchString, so this button is what applies a new search
            // to the list.
            searchButton.Click += (sender, args) =>
            {
                PaintAnimationList();
            };

            TextBox searchBox = new TextBox();
            searchBox.VerticalContentAlignment = VerticalAlignment.Center;
            searchBox.Padding = new Thickness(5, 0, 0, 0);
            // Restores the previous search after PaintInterface rebuilds the header.
            searchBox.Text = currentSearchString;
            searchBox.Focus();
            searchBox.TextChanged += (sender, args) =>
            {
                currentSearchString = searchBox.Text;
            };

            DockPanel.SetDock(ToggleOnButton, Dock.Left);
            DockPanel.SetDock(ToggleOffButton, Dock.Left);

            searchStringPanel.Children.Add(ToggleOnButton);
            searchStringPanel.Children.Add(ToggleOffButton);
            searchStringPanel.Children.Add(searchButton);
            // Added last, the search box fills the rest of the row because LastChildFill is true.
            searchStringPanel.Children.Add(searchBox);

            // static
            TextBlock staticText = new TextBlock()
            {
                Text = "Search:",
                FontWeight = FontWeights.Bold
            };
            // The label is added before the row so it sits above it.
            SectionsPanel.Children.Add(staticText);

            SectionsPanel.Children.Add(searchStringPanel);
        }

        /// <summary>
        /// Displays a dropdown menu that allows the user to select the tag editing mode.
        /// </summary>
        private void displayTagEditingModeDropdown()
        {
            // The items are every value of TagEditingModeE, in declaration order.
            ComboBox tagEditingModeSelector = new ComboBox
            {
                Margin = new Thickness(0, 5, 0, 15),
                Padding = new Thickness(5),
                ItemsSource = Enum.GetValues(typeof(TagEditingModeE)),
                ToolTip = "Aggressive: Only tick whether an animation is aggressive or not (mainly useful for nonconsent animations/ defeat mods)\nFull: Edit the exact tags. Make sure each tag is separated by a comma"
            };
            // Shows the current mode, so the box agrees with the list after a repaint.
            tagEditingModeSelector.SelectedItem = _tagEditingModeE;
            // Attached after the selection is set, so building the box does not repaint the list.
            tagEditingModeSelector.SelectionChanged += (sender, e) =>
            {
                // Switching mode repaints only the list. The header and the loaded data stay as
                // they are.
                _tagEditingModeE = (TagEditingModeE)tagEditingModeSelector.SelectedItem;
                PaintAnimationList();
            };
            SectionsPanel.Children.Add(new TextBlock()
            {
                Text = "Tag Editing Mode:",
                FontWeight = FontWeights.Bold
            });
            SectionsPanel.Children.Add(tagEditingModeSelector);
        }

        /// <summary>
        /// Does both the interface and the animation list. Will fully paint.
        /// </summary>
        private void FullPaint()
        {
            // The order matters: PaintInterface initializes the data that PaintAnimationList
            // reads.
            PaintInterface();
            PaintAnimationList();
        }

        /// <summary>
        /// Repaints the interface. This is the top bit. Not the list of animations.
        /// </summary>
        private void PaintInterface()
        {
            // Clearing everything also drops the old expanders. They stay listed in
            // animListsElements until the following PaintAnimationList empties that list.
            SectionsPanel.Children.Clear();
            // Config is initialized before the directory section, which reads MO2ModDirectory from
            // it.
            UserConfigManager.InitializeConfigData();

            displayShowSaveDirectory();

            // Source files are read, then user data is initialized, both before the list is
            // painted.
            SLALSourceFileReader.ReadSLALFilesFromModsAndInitialize();
            SLALUserDataManager.InitializeUserData();
            displaySaveOverwriteButton();
            displayRefreshMods();

            displaySearchString();
            displayTagEditingModeDropdown();
        }

        /// <summary>
        /// Repaints the animations.
        /// Removes the old animation list and paints the new one.
        /// </summary>
        private void PaintAnimationList()
        {
            // remove old animation list
            foreach (var el in animListsElements)
            {
                // Removing by reference takes out only the expanders and leaves the header
                // controls.
                SectionsPanel.Children.Remove(el);
            }
            animListsElements.Clear();

            // paint new animation list
            foreach (var sectionKv in SLALUserDataManager.SLALUserDataInstance.UserAnimationSetData)
            {
                // One expander per animation set. A set with no matching animations still gets an
                // expander, but an empty one.
                Expander sectionExpanded = new Expander
                {
                    Header = sectionKv.Value.SectionName,
                    FontWeight = FontWeights.Bold,
                    Margin = new Thickness(0, 5, 0, 5),
                    IsExpanded = false
                };

                StackPanel animationListing = new StackPanel
                {
                    Margin = new Thickness(20, 5, 0, 10)
                };
                foreach (var animationData in sectionKv.Value.AnimationData)
                {
                    // A blank or whitespace-only search shows everything. Otherwise the animation
                    // name must contain the search text, ignoring case.
                    if (string.IsNullOrWhiteSpace(currentSearchString) ||
                        animationData.Value.AnimationName.Contains(currentSearchString, StringComparison.OrdinalIgnoreCase))
                    {
                        StackPanel animationSectionalPanel = new StackPanel
                        {
                            Orientation = Orientation.Horizontal,
                            Margin = new Thickness(0, 3, 0, 3)
                        };
                        string animationCheckBoxLabel = $"{animationData.Value.AnimationName} ";
                        // IsChecked is set before the handlers are attached, so building the box
                        // does not fire Checked and trigger a save.
                        CheckBox animationCheckBox = new CheckBox
                        {
                            Content = animationCheckBoxLabel,
                            IsChecked = animationData.Value.Toggled,
                            Margin = new Thickness(0, 3, 0, 3)
                        };
                        animationCheckBox.Checked += (sender, args) =>
                        {
                            // animationData is a copied KeyValuePair, but its Value refers to the
                            // SLALUserAnimationData object in the dictionary, so this change
                            // reaches the shared user data that is then saved.
                            animationData.Value.Toggled = true;
                            SLALUserDataManager.SaveSlalToggledUserData();
                        };
                        animationCheckBox.Unchecked += (sender, args) =>
                        {
                            animationData.Value.Toggled = false;
                            SLALUserDataManager.SaveSlalToggledUserData();
                        };

                        animationSectionalPanel.Children.Add(animationCheckBox);
                        // based upon aggressive tag editing mode
                        if (_tagEditingModeE == TagEditingModeE.Aggressive)
                        {
                            CheckBox SLAggressiveCheckbox = new CheckBox
                            {
                                Content = "Tag Aggressive",
                                IsChecked = animationData.Value.MarkedSLAggresive,
                                Margin = new Thickness(0, 3, 0, 3)
                            };
                            // Like the toggle checkbox, each change is saved at once.
                            SLAggressiveCheckbox.Checked += (sender, args) =>
                            {
                                animationData.Value.MarkedSLAggresive = true;
                                SLALUserDataManager.SaveSlalToggledUserData();
                            };
                            SLAggressiveCheckbox.Unchecked += (sender, args) =>
                            {
                                animationData.Value.MarkedSLAggresive = false;
                                SLALUserDataManager.SaveSlalToggledUserData();
                            };
                            animationSectionalPanel.Children.Add(SLAggressiveCheckbox);
                        }
                        else if (_tagEditingModeE == TagEditingModeE.Full)
                        {
                            TextBox tagsBox = new TextBox
                            {
                                Margin = new Thickness(5),
                                Text = animationData.Value.Tags
                            };
                            // Tags update the model on every keystroke but are saved only when the
                            // box loses focus, so an edit costs one save rather than one per
                            // character.
                            tagsBox.LostFocus += (sender, args) =>
                            {
                                SLALUserDataManager.SaveSlalToggledUserData();
                            };
                            tagsBox.TextChanged += (sender, args) =>
                            {
                                animationData.Value.Tags = tagsBox.Text;
                            };

                            Button tagsResetButton = new Button
                            {
                                Content = "Reset Tags",
                                Width = 100,
                                Margin = new Thickness(5, 0, 5, 0)
                            };
                            tagsResetButton.Click += (sender, args) =>
                            {
                                // reset tags to original
                                string newTagsString = string.Empty;
                                // Looks up the original tags by AnimationId across all loaded
                                // source files. The break leaves only the inner loop, so the scan
                                // goes on through later files and a later match replaces an
                                // earlier one. With no match, the tags become an empty string.
                                foreach (var orgAniSet in SLALSourceFileReader.SlalFiles)
                                {
                                    foreach (var origAnimData in orgAniSet.Value.Animations)
                                    {
                                        if (origAnimData.Id == animationData.Value.AnimationId)
                                        {
                                            newTagsString = origAnimData.Tags;
                                            break;
                                        }
                                    }
                                }
                                // Setting the text fires TextChanged, which writes the same value
                                // to Tags. The assignment and save below store the reset at once,
                                // without waiting for a focus change.
                                tagsBox.Text = newTagsString;
                                animationData.Value.Tags = newTagsString;
                                SLALUserDataManager.SaveSlalToggledUserData();
                            };

                            // Added before the text box, so the button sits to the left of it.
                            animationSectionalPanel.Children.Add(tagsResetButton);
                            animationSectionalPanel.Children.Add(tagsBox);
                        }
                        animationListing.Children.Add(animationSectionalPanel);
                    }
                }

                // Sections open by themselves while a search is active, so the matches are
                // visible. With a blank search they stay collapsed.
                sectionExpanded.IsExpanded = string.IsNullOrWhiteSpace(currentSearchString) == false;
                sectionExpanded.Content = animationListing;

                SectionsPanel.Children.Add(sectionExpanded);
                // Tracked so the next repaint removes exactly this expander.
                animListsElements.Add(sectionExpanded);
            }
        }

        /// <summary>
        /// On SelectDirectory Button click (Called when the button is clicked, not on the button itself)
        /// Opens a dialog to select the MO2 base directory.
        /// </summary>
        private void SelectDirectory_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is run by UserConfigManager. FullPaint then initializes everything again,
            // so the directory the config now holds, its files and its user data are shown.
            UserConfigManager.ShowMO2DirectoryInputDialogue();
            FullPaint();
        }

        /// <summary>
        /// On WriteOverwritesToMod Button click
        /// </summary>
        private void WriteOverwritesToMod_Click(object sender, RoutedEventArgs e)
        {
            // Builds the mod from the in-memory user data as it stands and does not repaint the
            // window.
            SLALFileModBuilder.BuildModFromUserData();
        }
    }
}
