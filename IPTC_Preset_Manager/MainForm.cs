/*
 * Builds the main window with one validated text box per IPTC tag from PROFILE through SOURCE,
 * Open and Save buttons, and a read-only grid of XMP values. Opening chooses the XMP reader or the
 * line-based reader by file extension, then copies each field's value and read status into its
 * box. Saving copies the box texts back into a file object and writes it. An XMP save reuses the
 * object kept from the last XMP read, so content read earlier is written out again. All user
 * messages go through ShowMessage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IPTC_Common;
using IPTC_FileManager;

namespace IPTC_Preset_Manager {
    /// <summary>
    /// メイン画面: 項目ごとの入力欄、開く/保存ボタン、XMPの値一覧
    /// </summary>
    class MainForm : Form {
        /// <summary>
        /// Filled once by the constructor, one box per tag; OpenFile and SaveFile iterate it to
        /// move values between the boxes and the file objects.
        /// </summary>
        private Dictionary<IPTCConst.IPTC_FILE_TAG, CtmTextBox> m_boxes = new Dictionary<IPTCConst.IPTC_FILE_TAG, CtmTextBox>();
        /// <summary>
        /// Holds the last XMP object read or created for saving; it is null after opening a non-XMP
        /// file, so the next XMP save starts from a new object.
        /// </summary>
        private IPTCFileInfoXMP m_xmp = null;
        private DataGridView XmpGrid = null;

        public MainForm() {
            this.Text = "IPTC Preset Manager";
            CtmButton openButton = new CtmButton();
            openButton.Text = "Open";
            openButton.Location = new Point(10, 8);
            openButton.Click += new EventHandler(OpenButton_Click);
            CtmButton saveButton = new CtmButton();
            saveButton.Text = "Save";
            saveButton.Location = new Point(95, 8);
            saveButton.Click += new EventHandler(SaveButton_Click);
            this.Controls.Add(openButton);
            this.Controls.Add(saveButton);

            // Rows stack downward from y = 40, each taking its box height plus a 4-pixel gap: with
            // 26-pixel rows the second box sits at 70, and the caption's 80-pixel row moves the
            // next one down by 84.
            int top = 40;
            // Every enum value from PROFILE to SOURCE inclusive gets a row in ascending order; the
            // test helper that finds boxes by position relies on this order.
            for (IPTCConst.IPTC_FILE_TAG tag = IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILE; tag <= IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_SOURCE; tag++) {
                CtmTextBox box = new CtmTextBox();
                box.Padding = new Padding(2);
                box.IsAutoComplete = true;
                box.inputBytesMax = IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT;
                box.inputBytesMin = IPTCConst.IPTC_INTPUT_MIN_LENGTH_DEFAULT;
                box.Text = IPTCConst.IPTC_TEXT_DEFAULT;
                switch (tag) {
                    case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_PROFILE:
                        box.inputBytesMax = IPTCConst.IPTC_INTPUT_MAX_LENGTH_PROFILE;
                        box.inputBytesMin = IPTCConst.IPTC_INTPUT_MIN_LENGTH_PROFILE;
                        box.isOnlyASCII = true;
                        box.Text = IPTCConst.IPTC_TEXT_DEFAUL_PROFILE;
                        break;
                    case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CAPTION:
                        box.inputBytesMax = IPTCConst.IPTC_INTPUT_MAX_LENGTH_CAPTION;
                        box.Multiline = true;
                        break;
                    case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_EVENTID:
                        box.inputBytesMax = IPTCConst.IPTC_INTPUT_MAX_LENGTH_EVENTID;
                        break;
                    case IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CATEGORY:
                        box.inputBytesMax = IPTCConst.IPTC_INTPUT_MAX_LENGTH_CATEGORY;
                        box.isOnlyASCII = true;
                        break;
                }
                int height = tag == IPTCConst.IPTC_FILE_TAG.E_IPTC_FILE_TAG_CAPTION ? 80 : 26;
                box.Location = new Point(130, top);
                box.Size = new Size(300, height);

                Label nameLabel = new Label();
                // The row label is the enum name without its prefix, so E_IPTC_FILE_TAG_CITY is
                // shown as CITY.
                nameLabel.Text = tag.ToString().Replace("E_IPTC_FILE_TAG_", "");
                nameLabel.Location = new Point(10, top + 4);
                nameLabel.AutoSize = true;
                Label tipLabel = new Label();
                tipLabel.Text = "!";
                tipLabel.ForeColor = Color.Red;
                // The red marker sits just right of the box, which ends at x = 430; the box is
                // handed this label and shows its error tooltip on it.
                tipLabel.Location = new Point(435, top + 4);
                tipLabel.AutoSize = true;
                box.setToolTipLabel = tipLabel;

                this.Controls.AddRange(new Control[] { nameLabel, box, tipLabel });
                m_boxes.Add(tag, box);
                top += height + 4;
            }

            XmpGrid = new DataGridView();
            XmpGrid.ReadOnly = true;
            XmpGrid.AllowUserToAddRows = false;
            XmpGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            XmpGrid.Location = new Point(460, 40);
            // Once the loop ends, top is the y just below the last row, so the grid spans every
            // row and the window gets a 6-pixel bottom margin.
            XmpGrid.Size = new Size(420, top - 40);
            this.Controls.Add(XmpGrid);
            this.ClientSize = new Size(890, top + 6);
        }

        private static bool IsXmp(string path) {
            // Only the extension is compared, ignoring case, so "a.xmp" and "a.XMP" both take the
            // XMP path and every other extension is treated as the line-based format.
            return ".xmp".Equals(Path.GetExtension(path), StringComparison.OrdinalIgnoreCase);
        }

        private void OpenButton_Click(object sender, EventArgs e) {
            using (OpenFileDialog dialog = new OpenFileDialog()) {
                dialog.Filter = IPTCConst.IPTC_FILE_PATH_EXT;
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    OpenFile(dialog.FileName);
                }
            }
        }

        private void SaveButton_Click(object sender, EventArgs e) {
            using (SaveFileDialog dialog = new SaveFileDialog()) {
                dialog.Filter = IPTCConst.IPTC_FILE_PATH_EXT;
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    SaveFile(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// ファイルを読み込み、各入力欄に値と読込エラーを設定する
        /// </summary>
        public void OpenFile(string path) {
            IPTCFileInfoXMP xmp = null;
            IPTCFileInfo info = null;
            IPTCConst.IPTC_FILE_READ_STATUS status;
            if (IsXmp(path)) {
                xmp = new IPTCFileInfoXMP();
                status = xmp.FileRead(path);
            } else {
                info = new IPTCFileInfo();
                status = info.FileRead(path);
            }
            // A failed read returns before any box, m_xmp or the grid is changed, so the previous
            // contents stay on screen.
            if (status != IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS) {
                ShowMessage(Properties.Resources.ReadFileError, MessageBoxIcon.Error);
                return;
            }
            foreach (KeyValuePair<IPTCConst.IPTC_FILE_TAG, CtmTextBox> pair in m_boxes) {
                IPTCFileData data = xmp != null ? xmp.SearchData(pair.Key) : info.SearchData(pair.Key);
                // A field without a value gets the default text instead of null.
                pair.Value.Text = data.Value ?? IPTCConst.IPTC_TEXT_DEFAULT;
                pair.Value.ReadState = data.ReadError;
                // Only statuses other than SUCCESS and NONE count as field errors; their enum name
                // becomes the box's ReadError, and null clears it.
                bool isReadError = data.ReadError != IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_SUCCESS &&
                                   data.ReadError != IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_NONE;
                pair.Value.ReadError = isReadError ? data.ReadError.ToString() : null;
                pair.Value.onRead = true;
            }
            // Stored only after a successful read; opening a non-XMP file sets it to null and
            // empties the grid.
            m_xmp = xmp;
            XmpGrid.DataSource = xmp != null ? xmp.XMPTable : null;
        }

        /// <summary>
        /// 入力欄の値をファイルに書き込む（入力エラーがある間は書き込まない）
        /// </summary>
        public void SaveFile(string path) {
            // Nothing is written while any box reports an input error, so an invalid value never
            // reaches a file.
            if (m_boxes.Values.Any(box => box.isError)) {
                ShowMessage(Properties.Resources.SaveInputError, MessageBoxIcon.Warning);
                return;
            }
            IPTCConst.IPTC_FILE_WRITE_STATUS status;
            if (IsXmp(path)) {
                // With no XMP object read earlier, a new one is created and bound to the grid so
                // the grid shows what will be written.
                if (m_xmp == null) {
                    m_xmp = new IPTCFileInfoXMP();
                    XmpGrid.DataSource = m_xmp.XMPTable;
                }
                foreach (KeyValuePair<IPTCConst.IPTC_FILE_TAG, CtmTextBox> pair in m_boxes) {
                    m_xmp.SearchData(pair.Key).Value = pair.Value.Text;
                }
                status = m_xmp.FileWrite(path);
            } else {
                IPTCFileInfo info = new IPTCFileInfo();
                foreach (KeyValuePair<IPTCConst.IPTC_FILE_TAG, CtmTextBox> pair in m_boxes) {
                    info.SearchData(pair.Key).Value = pair.Value.Text;
                }
                status = info.FileWrite(path);
            }
            if (status == IPTCConst.IPTC_FILE_WRITE_STATUS.E_IPTC_FILE_WRITE_ERROR) {
                ShowMessage(Properties.Resources.WriteFileError, MessageBoxIcon.Error);
                return;
            }
            // A size warning still leaves the file written (the XMP size test checks this), so it
            // only informs the user and does not return.
            if (status == IPTCConst.IPTC_FILE_WRITE_STATUS.E_IPTC_FILE_SIZE_WARNING) {
                ShowMessage(Properties.Resources.SizeWarning, MessageBoxIcon.Warning);
            }
            if (IsXmp(path)) {
                m_xmp.SetReadData(false);
            }
        }

        /// <summary>
        /// Virtual so that a subclass can capture messages instead of showing a modal box, as the
        /// tests do.
        /// </summary>
        protected virtual void ShowMessage(string message, MessageBoxIcon icon) {
            MessageBox.Show(this, message, this.Text, MessageBoxButtons.OK, icon);
        }
    }
}
