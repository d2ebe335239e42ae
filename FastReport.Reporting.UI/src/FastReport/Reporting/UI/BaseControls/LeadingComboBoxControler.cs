/*
 * Links a group of LeadingComboBox controls into a numbered chain of places 1, 2, 3 and so on. For
 * each registered box, SelectedIndexChanged is handled here, and OnLeadingPlaceChanged is
 * forwarded through OnComboLeadingPlaceChanged with the box as sender. When a box's selection
 * changes, the box holding the next place is reset to its first item. The changed box then gets
 * place 0 or a place after the current highest. All lookups search the shared _controlsList by
 * LeadingPlace value.
 */
using System.Collections.Generic;
using System.Linq;

namespace FastReport.Reporting.UI.BaseControls
{
    public class LeadingComboBoxControler
    {
        public event System.EventHandler OnComboLeadingPlaceChanged;
        public void OnOnComboLeadingPlaceChanged(object sender, System.EventArgs e)
        {
            if (OnComboLeadingPlaceChanged != null)
                OnComboLeadingPlaceChanged(sender, e);
        }

        List<LeadingComboBox> _controlsList = new List<LeadingComboBox>();
        /// <summary>
        /// Assigning the list subscribes every box in it; the list object passed in is kept and
        /// used directly.
        /// </summary>
        private List<LeadingComboBox> ControlsList
        {
            get { return _controlsList; }
            set
            {
                _controlsList = value;
                foreach (var control in _controlsList)
                {
                    SetSelectedHandler(control);
                }
            }
        }

        private void ResetSelectedHandler(LeadingComboBox RevokeControl)
        {
            RevokeControl.SelectedIndexChanged -= OnControlItemSelectedIndexChanged;
        }

        private void SetSelectedHandler(LeadingComboBox InvokeControl)
        {
            InvokeControl.SelectedIndexChanged += OnControlItemSelectedIndexChanged;
            InvokeControl.OnLeadingPlaceChanged += OnOnComboLeadingPlaceChanged;
        }

        public LeadingComboBoxControler()
        {
        }

        public LeadingComboBoxControler(List<LeadingComboBox> listOfLeadingControls)
        {
            this.ControlsList = listOfLeadingControls;
        }

        /// <summary>
        /// Adds the box and subscribes both of its events, so it takes part in the place lookups at
        /// once.
        /// </summary>
        public void AddControl(LeadingComboBox controlItem)
        {
            this.ControlsList.Add(controlItem);
            SetSelectedHandler(controlItem);
        }

        private void OnControlItemSelectedIndexChanged(object sender, System.EventArgs e)
        {
            LeadingComboBox thisControl = sender as LeadingComboBox;

            if (thisControl == null)
                return;

            // If a box holds the next place, setting it to index 0 raises its own
            // SelectedIndexChanged, which resets its follower and clears its place, so the chain
            // after this box unwinds.
            if (GetLeadedComboBox(thisControl) != thisControl)
            {
                ResetCombo(GetLeadedComboBox(thisControl));
            }

            // Example: with places 1 and 2 taken, picking a non-first item in an unplaced box
            // gives it 3; a box that already has a place keeps it.
            thisControl.LeadingPlace = thisControl.SelectedIndex == 0 ? 0 : GetCurrentOrNextLeadingPlace(thisControl);
        }

        private void ResetCombo(LeadingComboBox resetableCombo)
        {
            resetableCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Get the leader of a combobox.
        /// If the combobox has no leading place, give the combobox with the highest leading place
        /// </summary>
        public LeadingComboBox GetLeadingComboBox(LeadingComboBox leadedComboBox)
        {
            LeadingComboBox leadingComboBox = leadedComboBox;

            // An unplaced box is led by the box with the highest place; when no box has a place,
            // the search finds a box at 0, the inner test fails and the box itself is returned.
            if (leadedComboBox.LeadingPlace == 0)
            {
                LeadingComboBox firstLeadingControl = _controlsList.FirstOrDefault(c => c.LeadingPlace == GetHighestLeadingPlace());
                if (firstLeadingControl != null)
                {
                    if (firstLeadingControl.LeadingPlace != leadedComboBox.LeadingPlace)
                    {
                        leadingComboBox = firstLeadingControl;
                    }
                }
            }
            else if (leadedComboBox.LeadingPlace > 1)
            {

                LeadingComboBox leadingControl = _controlsList.FirstOrDefault(c => c.LeadingPlace == leadedComboBox.LeadingPlace - 1);
                if (leadingControl != null)
                {
                    leadingComboBox = leadingControl;
                }
            }
            return leadingComboBox;
        }

        /// <summary>
        /// Get a LeadedComboBox. Try to find the next numbered
        /// </summary>
        public LeadingComboBox GetLeadedComboBox(LeadingComboBox leadingComboBox)
        {
            LeadingComboBox leadedComboBox = leadingComboBox;

            // Place 2 looks for place 3; with no match, or at place 0, the box is its own result,
            // which the selection handler compares against to tell that there is no follower.
            if (leadingComboBox.LeadingPlace > 0)
            {
                LeadingComboBox followingControl = _controlsList.FirstOrDefault(c => c.LeadingPlace == leadedComboBox.LeadingPlace + 1);
                if (followingControl != null)
                {
                    leadedComboBox = followingControl;
                }
            }
            return leadedComboBox;
        }

        public int GetCurrentOrNextLeadingPlace(LeadingComboBox selectedComboBox)
        {
            int nextLeadingPlace = selectedComboBox.LeadingPlace;

            if (selectedComboBox.LeadingPlace == 0)
            {
                nextLeadingPlace = GetNextLeadingPlace(selectedComboBox);
            }

            return nextLeadingPlace;
        }

        /// <summary>
        /// List of ComboControls without Leading
        /// </summary>
        public List<LeadingComboBox> GetNotLeadingControls()
        {
            return ControlsList.Where(s => (s.LeadingPlace == 0)).ToList();
        }


        private int GetNextLeadingPlace(LeadingComboBox selectedComboBox)
        {
            int nextLeadingPlace = -1;

            // Starting at -1 lets a box with no selected item (index -1) end at 0; otherwise the
            // result is highest plus one, e.g. 2 gives 3.
            if (selectedComboBox.SelectedIndex > 0)
            {
                nextLeadingPlace = GetHighestLeadingPlace();
            }

            return ++nextLeadingPlace;
        }

        private int GetHighestLeadingPlace()
        {
            // Appending 0 keeps Max from throwing on an empty sequence and makes 0 the result when
            // no box is placed.
            return _controlsList.Where(c => c.LeadingPlace > 0)
                                .Select(leadingBox => leadingBox.LeadingPlace)
                                .Concat(new int[] { 0 })
                                .Max();
        }

    }
}
