/*
 * A panel hosts an inner text box and checks its text while painting rather than on input. Each
 * paint resets the error flag, then checks the ASCII-only rule, the UTF-8 byte limits and any
 * externally set read error. On failure it draws a red border and shows a tooltip on a
 * caller-supplied label. Enter and text changes on the inner box clear a read error when the box
 * has focus, force a repaint and forward to InputHandleer; every paint ends by invoking
 * errorHandleer so the owner can query isError. Accepted text is added to the autocomplete list on
 * focus loss, or once after a paint when onRead is set.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;

namespace IPTC_Preset_Manager {
    class CtmTextBox : System.Windows.Forms.Panel {
        private Color _ErrorBorderColor = Color.Red;
        private Label ToolTipLabel = null;
        private ToolTip ErrToolTip = null;
        /// <summary>
        /// Tooltip timings in milliseconds, applied to each newly created ErrToolTip.
        /// </summary>
        private const int IPTC_TOOLTIP_DELAY = 500;
        private const int IPTC_TOOLTIP_SHOWDELAY = 1000;
        private const int IPTC_TOOLTIP_POPDELAY = 10000;
        /// <summary>
        /// Invoked after each Enter or TextChanged of the inner box, with this panel as sender.
        /// </summary>
        public EventHandler InputHandleer = null;
        /// <summary>
        /// Invoked at the end of every paint, after isError has been recomputed.
        /// </summary>
        public EventHandler errorHandleer = null;
        /// <summary>
        /// When true, the next paint learns the current text into the autocomplete list and then
        /// clears the flag.
        /// </summary>
        public bool onRead = false;
        
        /// <summary>
        /// Recomputed from scratch on every paint, so it reflects the text as of the last paint,
        /// not the last keystroke.
        /// </summary>
        private bool m_isError = false;
        private string m_ReadError = null;
        private IPTC_Common.IPTCConst.IPTC_FILE_READ_STATUS m_readState = IPTC_Common.IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_NONE;
        private bool m_IsAutoComplete = false;

        private CtmInnerTextbox InputTextBox = null;
        public AutoCompleteStringCollection acsCol = null;

        /// <summary>
        /// Bounds on the UTF-8 byte count, with CRLF counted as a single LF, checked in OnPaint.
        /// Below the minimum marks a required field; above the maximum marks the limit and trims
        /// the text.
        /// </summary>
        public int inputBytesMin = 0;
        public int inputBytesMax = IPTC_Common.IPTCConst.IPTC_INTPUT_MAX_LENGTH_DEFAULT;
        public bool isOnlyASCII = false;

        /// <summary>
        /// 外部からのリードエラーをチェック
        /// </summary>
        public bool isError {
            get {
                return m_isError;
            }
        }
        /// <summary>
        /// 外部から指定されているリードエラー内容取得/設定
        /// </summary>
        public string ReadError {
            // Assigning null also resets ReadState to none. Every assignment repaints, so the
            // border and tooltip follow at once.
            set {
                m_ReadError = value;
                if ( m_ReadError == null ) {
                    ReadState = IPTC_Common.IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_NONE;
                }
                this.Invalidate();
            }
            get {
                // A non-null stored message is replaced by the resource text for the current
                // ReadState, so for those four states the stored string only marks that an error
                // exists. Any other state returns the stored string unchanged.
                if ( m_ReadError != null ) {
                    switch ( ReadState ) {
                        case IPTC_Common.IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR_NOT_VALUE:
                            m_ReadError = Properties.Resources.ReadErrToolTip1;
                            break;
                        case IPTC_Common.IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR_LENGTH:
                            m_ReadError = Properties.Resources.ReadErrToolTip2;
                            break;
                        case IPTC_Common.IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR_FORMAT:
                            m_ReadError = Properties.Resources.ReadErrToolTip3;
                            break;
                        case IPTC_Common.IPTCConst.IPTC_FILE_READ_STATUS.E_IPTC_FILE_READ_ERROR_NOT_FOUND:
                            m_ReadError = Properties.Resources.ReadErrToolTip4;
                            break;
                    }
                }
                return m_ReadError;
            }
        }
        /// <summary>
        /// リードステータス取得/設定
        /// </summary>
        public IPTC_Common.IPTCConst.IPTC_FILE_READ_STATUS ReadState {
            get {
                return m_readState;
            }
            set {
                m_readState = value;
            }
        }
        /// <summary>
        /// オートコンプリートの有無
        /// </summary>
        public bool IsAutoComplete {
            get {
                return m_IsAutoComplete;
            }
            set {
                m_IsAutoComplete = value;
            }
        }
        /// <summary>
        /// 複数行を許可するか
        /// </summary>
        public bool Multiline {
            set {
                // The base class sees the change and re-reads CreateParams.
                if ( InputTextBox != null ) {
                    InputTextBox.ctmMultiLine = value;
                    InputTextBox.Multiline = value;
                }
            }
        }
        public Label setToolTipLabel {
            set {
                // Hidden at once; it is shown only while a validation or read error is displayed.
                ToolTipLabel = value;
                ToolTipLabel.Visible = false;
            }
        }
        public CtmTextBox() {
            acsCol = new AutoCompleteStringCollection();
            this.DoubleBuffered = true;

            InputTextBox = new CtmInnerTextbox();
            InputTextBox.AutoSize = false;
            InputTextBox.BorderStyle = BorderStyle.Fixed3D;
            InputTextBox.Dock = DockStyle.Fill;
            InputTextBox.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            InputTextBox.Margin = new Padding(0, 0, 0, 0);
            InputTextBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            InputTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            InputTextBox.AutoCompleteCustomSource = acsCol;
            // MaxLength counts characters while the limit is in UTF-8 bytes, so multibyte text can
            // still pass the byte limit here and is trimmed in OnPaint instead.
            InputTextBox.MaxLength = IPTC_Common.IPTCConst.IPTC_INTPUT_LIMIT_LENGTH + 1;

            // Enter and TextChanged share one handler, so both clear a pending read error and
            // trigger revalidation.
            InputTextBox.Enter += new EventHandler(InputTextBox_Refresh);
            InputTextBox.TextChanged += new EventHandler(InputTextBox_Refresh);
            InputTextBox.LostFocus += new EventHandler(InputTextBox_LostFocus);
            
            this.Controls.Add(InputTextBox);
        }
        private void InputTextBox_Refresh(object sender, EventArgs e) {
            // The read error is dropped only when the box has focus. Text set by code while
            // unfocused also raises TextChanged but keeps the read error shown.
            if (InputTextBox.Focused) {
                ReadError = null;
            }
            this.Invalidate();
            if ( InputHandleer != null) {
                InputHandleer.Invoke(this, e);
            }
        }
        private void InputTextBox_LostFocus(object sender, EventArgs e) {
            LearnInput();
        }
        public void LearnInput() {
            // Removing before adding keeps one entry per text and moves it to the end of the list.
            // Erroneous or blank text is never learned, and m_isError comes from the last paint.
            if ( !m_isError && m_IsAutoComplete && !string.IsNullOrWhiteSpace(InputTextBox.Text) ) {
                acsCol.Remove(InputTextBox.Text);
                acsCol.Add(InputTextBox.Text);
            }
        }
        protected override void OnPaint(PaintEventArgs e) {
            string tooltip = "";
            m_isError = false;

            if ( isOnlyASCII ) {
                String asciiTxt = InputTextBox.Text;        // テキストを取得する
                // ASCII encoding turns each non-ASCII character into '?', so the round trip
                // differs whenever such a character is present.
                String refTxt = System.Text.Encoding.ASCII.GetString(System.Text.Encoding.ASCII.GetBytes(asciiTxt));
                if (asciiTxt.Equals(refTxt) == false) {
                    m_isError = true;
                    tooltip = Properties.Resources.OnlyASCII;
                    // Drops i characters from the end until the remainder fits
                    // IPTC_INTPUT_LIMIT_LENGTH, then keeps one character more than that. Example
                    // with limit 10 and 14 ASCII characters: i = 4 leaves 10 bytes, which fits, so
                    // the text becomes the first 11 characters.
                    int i = 1;
                    while (true) {
                        var str = InputTextBox.Text.Substring(0, InputTextBox.Text.Length - i);
                        str = str.Replace("\r\n", "\n");
                        if (System.Text.Encoding.GetEncoding("utf-8").GetByteCount(str) <= IPTC_Common.IPTCConst.IPTC_INTPUT_LIMIT_LENGTH) {
                            if (i == 1) break;
                            // Setting Text raises TextChanged, which repaints. On that pass
                            // dropping one character already fits, so the loop stops at i == 1 and
                            // leaves the text alone.
                            InputTextBox.Text = InputTextBox.Text.Substring(0, InputTextBox.Text.Length - i + 1);
                            InputTextBox.SelectionStart = InputTextBox.Text.Length;
                            InputTextBox.ScrollToCaret();
                            break;
                        }
                        i++;
                    }
                }
            }
            if (m_isError == false) {
                // Only reached when the ASCII check passed, so an ASCII error keeps its own
                // tooltip.
                var byteCnt = GetTextBytes();
                if (byteCnt > inputBytesMax) {
                    m_isError = true;
                    tooltip = Properties.Resources.CharacterLimit;
                    // Same trimming as the ASCII branch: it trims against
                    // IPTC_INTPUT_LIMIT_LENGTH, while inputBytesMax only decides whether the error
                    // is raised.
                    int i = 1;
                    while (true) {
                        var str = InputTextBox.Text.Substring(0, InputTextBox.Text.Length - i);
                        str = str.Replace("\r\n", "\n");
                        if (System.Text.Encoding.GetEncoding("utf-8").GetByteCount(str) <= IPTC_Common.IPTCConst.IPTC_INTPUT_LIMIT_LENGTH) {
                            if (i == 1) break;
                            InputTextBox.Text = InputTextBox.Text.Substring(0, InputTextBox.Text.Length - i + 1);
                            InputTextBox.SelectionStart = InputTextBox.Text.Length;
                            InputTextBox.ScrollToCaret();
                            break;
                        }
                        i++;
                    }
                } else if (byteCnt < inputBytesMin) {
                    m_isError = true;
                    tooltip = Properties.Resources.RequiredField;
                }
            }
            // Reading ReadError maps the stored message to the text for ReadState. A read error
            // then replaces any validation tooltip chosen above.
            if (ReadError != null) {
                tooltip = m_ReadError;
                m_isError = true;
            }
            if (m_isError || m_ReadError != null) {
                using (Pen p = new Pen(_ErrorBorderColor)) {
                    e.Graphics.DrawRectangle(p, new Rectangle(0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1));
                }
                SetToolTip(true, tooltip);
            } else {
                SetToolTip(false);
            }
            // Runs on every paint, error or not, so owners can refresh state that depends on
            // isError.
            if ( errorHandleer != null ) {
                errorHandleer.Invoke(this,e);
            }
            // Learning happens after validation, so a read-in value that fails the checks is not
            // added.
            if ( onRead ) {
                LearnInput();
                onRead = false;
            }
            base.OnPaint(e);
        }
        public int GetTextBytes() {
            // Example: "a\r\nb" becomes "a\nb" and counts 3 bytes; each Japanese kana counts 3
            // bytes.
            System.Text.Encoding enc = System.Text.Encoding.GetEncoding("UTF-8");
            string s = InputTextBox.Text;
            s = s.Replace("\r\n", "\n");
            return enc.GetByteCount(s);
        }
        override public string Text {
            // Returns null if read before the constructor has created the inner box; writes at
            // that time are ignored.
            get {
                string txt = null;
                if (InputTextBox != null) {
                    txt = InputTextBox.Text;
                }
                return txt;
            }
            set {
                if ( InputTextBox != null ) {
                    InputTextBox.Text = value;
                }
            }
        }
        public void SelectAll() {
            // Focus raises the inner box's GotFocus, which selects all only if it was not focused
            // already, so the explicit SelectAll covers the already-focused case.
            InputTextBox.Focus();
            InputTextBox.SelectAll();
        }
        /// <summary>
        /// Each shown message gets a fresh ToolTip and the previous one is disposed, so at most one
        /// ever targets the label. Does nothing when no label was supplied.
        /// </summary>
        private void SetToolTip(bool isShow, string message = null) {
            if ( ToolTipLabel == null ) return;
            if (isShow) {
                ToolTipLabel.Visible = true;
                if (ErrToolTip != null) {
                    ErrToolTip.Dispose();
                    ErrToolTip.RemoveAll();
                    ErrToolTip = null;
                }

                ErrToolTip = new System.Windows.Forms.ToolTip();
                ErrToolTip.InitialDelay = IPTC_TOOLTIP_DELAY;
                ErrToolTip.ReshowDelay = IPTC_TOOLTIP_SHOWDELAY;
                ErrToolTip.AutoPopDelay = IPTC_TOOLTIP_POPDELAY;
                ErrToolTip.SetToolTip(ToolTipLabel, message);
            } else {
                ToolTipLabel.Visible = false;
                if (ErrToolTip != null) {
                    ErrToolTip.Dispose();
                    ErrToolTip.RemoveAll();
                    ErrToolTip = null;
                }
            }
        }
        /// <summary>
        /// Hides the label and drops the tooltip without repainting; the next paint may show them
        /// again.
        /// </summary>
        public void clearToolTips() {
            ToolTipLabel.Visible = false;
            if (ErrToolTip != null) {
                ErrToolTip.Dispose();
                ErrToolTip.RemoveAll();
                ErrToolTip = null;
            }
        }
        /// <summary>
        /// テキストボックス本体
        /// </summary>
        class CtmInnerTextbox : TextBox {
            /// <summary>
            /// Caret offset saved in ctmPrevKeyDown and used by ctmKeyDown to place the caret after
            /// the inserted line break.
            /// </summary>
            private int CaretPos=0;
            public bool ctmMultiLine = false;
            public CtmInnerTextbox() {
                this.PreviewKeyDown += new PreviewKeyDownEventHandler(ctmPrevKeyDown);
                this.KeyDown += new KeyEventHandler(ctmKeyDown);
                this.GotFocus += new EventHandler(ctmGotFocus);
            }

            /// <summary>
            /// Always reports single-line to code that reads Multiline. The native control still
            /// gets the multiline style through CreateParams when ctmMultiLine is set.
            /// </summary>
            public override bool Multiline {
                get {
                    return false;
                }
            }

            /// <summary>
            /// ES_MULTILINE is added only if ctmMultiLine is already true when the window handle is
            /// created.
            /// </summary>
            protected override CreateParams CreateParams {
                [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
                get {
                    CreateParams cp = base.CreateParams;
                    if ( ctmMultiLine ) {
                        cp.Style |= 0x0004; //ES_MULTILINE
                    }
                    return cp;
                }
            }

            private void ctmPrevKeyDown(object sender, PreviewKeyDownEventArgs e) {
                // Replacing Text to insert the newline resets the caret, so the original position
                // is saved. Example: caret 3 in "abcdef" gives "abc\r\ndef", and ctmKeyDown then
                // places the caret at 5.
                if ( ctmMultiLine && e.KeyCode == Keys.Enter ) {
                    CaretPos = this.SelectionStart;
                    this.Text = this.Text.Insert(CaretPos, Environment.NewLine);
                }
            }
            private void ctmKeyDown(object sender, KeyEventArgs e) {
                if ( ctmMultiLine && e.KeyCode == Keys.Enter ) {
                    // The line break is already inserted, so the box must not add its own.
                    e.SuppressKeyPress = true;
                    try {
                        this.Select(CaretPos + Environment.NewLine.Length, 0);
                        this.ScrollToCaret();
                    } catch (Exception) {
                    }
                }
            }
            private void ctmGotFocus(object sender, EventArgs e) {
                // Selecting everything on focus lets typing replace the whole value.
                this.SelectAll();
            }
        }
    }
}
