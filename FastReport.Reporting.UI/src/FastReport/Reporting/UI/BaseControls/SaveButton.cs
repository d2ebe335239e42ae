/*
 * A button whose background and save icon follow its Enabled state. The constructor subscribes to
 * EnabledChanged and VisibleChanged. Enabling sets the dark background, and disabling sets the
 * system control colour. On a visibility change, CheckProperties installs the disk icon and its
 * layout when ShowDefaultSaveIcon is set, then reapplies the enabled-state styling.
 */
namespace FastReport.Reporting.UI.BaseControls
{
    using global::FastReport.Reporting.Shared.Base;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class SaveButton : BaseButton
    {
        private bool _ToggleIconOnEnabledChanged;
        private bool _ShowDefaultSaveIcon;
        private Color enabledColor = Color.FromArgb(67, 76, 83);

        public SaveButton()
        {
            this.EnabledChanged += new EventHandler(this.OnButtonEnabledChanged);
            this.VisibleChanged += new EventHandler(this.OnSaveButtonVisibleChanged);
            base.BackColor = enabledColor;
            Invalidate();
        }

        private void OnSaveButtonVisibleChanged(object sender, EventArgs e)
        {
            this.CheckProperties();
        }

        private void OnButtonEnabledChanged(object sender, EventArgs e)
        {
            base.BackColor = this.Enabled ? enabledColor : SystemColors.Control;
            // Swapping the icon needs both flags: an enabled button shows the starred save image,
            // a disabled one the plain image.
            if (ShowDefaultSaveIcon && ToggleIconOnEnabledChanged)
            {
                Image = Enabled ? ImageProvider.GetImage(ImageProviderKey.imagefilesaveStar) : ImageProvider.GetImage(ImageProviderKey.imagefilesave);
            }            
            Invalidate();
        }

        private void CheckProperties()
        {
            if (this.ShowDefaultSaveIcon)
            {
                Image = ImageProvider.GetImage(ImageProviderKey.imagefilesave);
                ImageAlign = ContentAlignment.TopLeft;
                TextImageRelation = TextImageRelation.ImageBeforeText;
            }
            // Called with null EventArgs, which the handler does not read.
            OnButtonEnabledChanged(this, null);
        }

        /// <summary>
        /// Setting this flag or ToggleIconOnEnabledChanged changes nothing by itself; it takes
        /// effect on the next visibility or enabled change.
        /// </summary>
        [Description("Zeigt das Standardicon (Diskette) nben dem Text an."), Browsable(true)]
        public bool ShowDefaultSaveIcon
        {
            get
            {
                return this._ShowDefaultSaveIcon;
            }
            set
            {
                this._ShowDefaultSaveIcon = value;
            }
        }

        [Description("Soll das Icon bei Wechseln der Aktivierung auch wechseln?"), Browsable(true)]
        public bool ToggleIconOnEnabledChanged
        {
            get
            {
                return this._ToggleIconOnEnabledChanged;
            }
            set
            {
                this._ToggleIconOnEnabledChanged = value;
            }
        }
    }
}
