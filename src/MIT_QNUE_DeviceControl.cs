/*
 * A Windows Forms control for editing a device address in three parts: an optional unit number, a
 * device-type prefix chosen from a list, and the address text typed in through an on-screen
 * keypad. Setting Group fills the prefix list and m_Tbl, which maps a byte from a parsed device
 * item back to its prefix. DoDataExchange moves the address between these controls and
 * m_api["dev,address"] in either direction, and UpdateData wraps it with a beep on a failed save.
 * Every keypad button shares one click handler that edits EditAddress at the caret, and Enter
 * saves and then raises PerformClosed. Group has to be set before any data exchange, because until
 * then m_Tbl is empty and every exchange fails.
 */
using System ;
using System.Collections ;
using System.Windows.Forms ;
using System.Runtime.InteropServices;
using BradeVel.BaseClasses.EditDriver ;

namespace BradeVel.Drivers.MIT_QNUE
{
    /// <summary>
    /// Summary description for MIT_QNUE_DeviceControl.
    /// </summary>
    public class MIT_QNUE_DeviceControl : DriverControl
    {
        /// <summary>
        /// Unit number shown as a "n/" prefix on the address; 0 means no prefix, and the designer
        /// caps it at 4.
        /// </summary>
        private System.Windows.Forms.NumericUpDown udUnitNo;
        private System.Windows.Forms.Button BtnDot;
        private System.Windows.Forms.Button BtnEnt;
        private System.Windows.Forms.Button Btn0;
        private System.Windows.Forms.Button Btn3;
        private System.Windows.Forms.Button Btn2;
        private System.Windows.Forms.Button Btn1;
        private System.Windows.Forms.Button Btn6;
        private System.Windows.Forms.Button Btn5;
        private System.Windows.Forms.Button Btn4;
        private System.Windows.Forms.Button Btn9;
        private System.Windows.Forms.Button Btn8;
        private System.Windows.Forms.Button Btn7;
        private System.Windows.Forms.Button BtnClr;
        private System.Windows.Forms.Button BtnF;
        private System.Windows.Forms.Button BtnE;
        private System.Windows.Forms.Button BtnD;
        private System.Windows.Forms.Button BtnC;
        private System.Windows.Forms.Button BtnB;
        private System.Windows.Forms.Button BtnA;
        private System.Windows.Forms.Button BtnBack;
        private System.Windows.Forms.TextBox EditAddress;
        private System.Windows.Forms.ComboBox ComboDeviceType;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public MIT_QNUE_DeviceControl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Stays empty until ControlInitialize fills it, and DoDataExchange treats an empty
            // table as an error.
            m_Tbl = new Hashtable() ;

            // Puts the caret at the end of any existing text so keypad input appends rather than
            // inserts at the start.
            EditAddress.Select(EditAddress.Text.Length,0);
            EditAddress.Focus();

            // Twenty buttons: dot, enter, clear, back, the ten digits and the six hex letters A to
            // F. Button_Click tells them apart by reference.
            m_btButton = new Button[] { BtnDot , BtnEnt , BtnClr , BtnBack , Btn0 , Btn1 , Btn2 , Btn3 , Btn4 , Btn5 , 
                                          Btn6 , Btn7 , Btn8 , Btn9 , BtnA , BtnB , BtnC , BtnD , BtnE , BtnF } ;

            // Each button gets the same handler; Enter, Clear and Back are singled out there, and
            // every other button inserts its caption.
            for( ushort us = 0 ; us < m_btButton.Length ; us++ )
            {
                m_btButton[us].Click += new EventHandler( Button_Click );
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Message Beep
        /// <summary>
        /// Win32 beep used as the audible signal for rejected input in UpdateData and ActionEnter.
        /// </summary>
        [DllImport("user32.dll")]
        static extern int MessageBeep(uint n) ;
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MIT_QNUE_DeviceControl));
            this.udUnitNo = new System.Windows.Forms.NumericUpDown();
            this.BtnDot = new System.Windows.Forms.Button();
            this.BtnEnt = new System.Windows.Forms.Button();
            this.Btn0 = new System.Windows.Forms.Button();
            this.Btn3 = new System.Windows.Forms.Button();
            this.Btn2 = new System.Windows.Forms.Button();
            this.Btn1 = new System.Windows.Forms.Button();
            this.Btn6 = new System.Windows.Forms.Button();
            this.Btn5 = new System.Windows.Forms.Button();
            this.Btn4 = new System.Windows.Forms.Button();
            this.Btn9 = new System.Windows.Forms.Button();
            this.Btn8 = new System.Windows.Forms.Button();
            this.Btn7 = new System.Windows.Forms.Button();
            this.BtnClr = new System.Windows.Forms.Button();
            this.BtnF = new System.Windows.Forms.Button();
            this.BtnE = new System.Windows.Forms.Button();
            this.BtnD = new System.Windows.Forms.Button();
            this.BtnC = new System.Windows.Forms.Button();
            this.BtnB = new System.Windows.Forms.Button();
            this.BtnA = new System.Windows.Forms.Button();
            this.BtnBack = new System.Windows.Forms.Button();
            this.EditAddress = new System.Windows.Forms.TextBox();
            this.ComboDeviceType = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.udUnitNo)).BeginInit();
            this.SuspendLayout();
            // 
            // udUnitNo
            // 
            resources.ApplyResources(this.udUnitNo, "udUnitNo");
            this.udUnitNo.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.udUnitNo.Name = "udUnitNo";
            this.udUnitNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.udUnitNo_KeyPress);
            // 
            // BtnDot
            // 
            resources.ApplyResources(this.BtnDot, "BtnDot");
            this.BtnDot.Name = "BtnDot";
            // 
            // BtnEnt
            // 
            resources.ApplyResources(this.BtnEnt, "BtnEnt");
            this.BtnEnt.Name = "BtnEnt";
            // 
            // Btn0
            // 
            resources.ApplyResources(this.Btn0, "Btn0");
            this.Btn0.Name = "Btn0";
            // 
            // Btn3
            // 
            resources.ApplyResources(this.Btn3, "Btn3");
            this.Btn3.Name = "Btn3";
            // 
            // Btn2
            // 
            resources.ApplyResources(this.Btn2, "Btn2");
            this.Btn2.Name = "Btn2";
            // 
            // Btn1
            // 
            resources.ApplyResources(this.Btn1, "Btn1");
            this.Btn1.Name = "Btn1";
            // 
            // Btn6
            // 
            resources.ApplyResources(this.Btn6, "Btn6");
            this.Btn6.Name = "Btn6";
            // 
            // Btn5
            // 
            resources.ApplyResources(this.Btn5, "Btn5");
            this.Btn5.Name = "Btn5";
            // 
            // Btn4
            // 
            resources.ApplyResources(this.Btn4, "Btn4");
            this.Btn4.Name = "Btn4";
            // 
            // Btn9
            // 
            resources.ApplyResources(this.Btn9, "Btn9");
            this.Btn9.Name = "Btn9";
            // 
            // Btn8
            // 
            resources.ApplyResources(this.Btn8, "Btn8");
            this.Btn8.Name = "Btn8";
            // 
            // Btn7
            // 
            resources.ApplyResources(this.Btn7, "Btn7");
            this.Btn7.Name = "Btn7";
            // 
            // BtnClr
            // 
            resources.ApplyResources(this.BtnClr, "BtnClr");
            this.BtnClr.Name = "BtnClr";
            // 
            // BtnF
            // 
            resources.ApplyResources(this.BtnF, "BtnF");
            this.BtnF.Name = "BtnF";
            // 
            // BtnE
            // 
            resources.ApplyResources(this.BtnE, "BtnE");
            this.BtnE.Name = "BtnE";
            // 
            // BtnD
            // 
            resources.ApplyResources(this.BtnD, "BtnD");
            this.BtnD.Name = "BtnD";
            // 
            // BtnC
            // 
            resources.ApplyResources(this.BtnC, "BtnC");
            this.BtnC.Name = "BtnC";
            // 
            // BtnB
            // 
            resources.ApplyResources(this.BtnB, "BtnB");
            this.BtnB.Name = "BtnB";
            // 
            // BtnA
            // 
            resources.ApplyResources(this.BtnA, "BtnA");
            this.BtnA.Name = "BtnA";
            // 
            // BtnBack
            // 
            resources.ApplyResources(this.BtnBack, "BtnBack");
            this.BtnBack.Name = "BtnBack";
            // 
            // EditAddress
            // 
            resources.ApplyResources(this.EditAddress, "EditAddress");
            this.EditAddress.Name = "EditAddress";
            // 
            // ComboDeviceType
            // 
            resources.ApplyResources(this.ComboDeviceType, "ComboDeviceType");
            this.ComboDeviceType.Name = "ComboDeviceType";
            this.ComboDeviceType.DropDownStyle = ComboBoxStyle.DropDownList ;
            // 
            // MIT_QNUE_DeviceControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.udUnitNo);
            this.Controls.Add(this.BtnDot);
            this.Controls.Add(this.BtnEnt);
            this.Controls.Add(this.Btn0);
            this.Controls.Add(this.Btn3);
            this.Controls.Add(this.Btn2);
            this.Controls.Add(this.Btn1);
            this.Controls.Add(this.Btn6);
            this.Controls.Add(this.Btn5);
            this.Controls.Add(this.Btn4);
            this.Controls.Add(this.Btn9);
            this.Controls.Add(this.Btn8);
            this.Controls.Add(this.Btn7);
            this.Controls.Add(this.BtnClr);
            this.Controls.Add(this.BtnF);
            this.Controls.Add(this.BtnE);
            this.Controls.Add(this.BtnD);
            this.Controls.Add(this.BtnC);
            this.Controls.Add(this.BtnB);
            this.Controls.Add(this.BtnA);
            this.Controls.Add(this.BtnBack);
            this.Controls.Add(this.EditAddress);
            this.Controls.Add(this.ComboDeviceType);
            this.Name = "MIT_QNUE_DeviceControl";
            ((System.ComponentModel.ISupportInitialize)(this.udUnitNo)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        public override string Group
        {
            set
            {
                // The stored address is read before the new group is applied and passed along with
                // it; base.Group is set last, after the list and table are filled.
                string strAddress = ( string )m_api[ "dev,address" ] ;
                ControlInitialize( value , strAddress ) ;
                base.Group = value ;
            }
            get
            {
                return( base.Group ) ;
            }
        }

        /// <summary>
        /// Appends to the combo items and writes into m_Tbl without clearing either, so each call
        /// adds to what earlier calls left. A group string that matches no case adds nothing, and
        /// DoDataExchange then fails at its empty-table check.
        /// </summary>
        public void ControlInitialize( string strGroup , string strAddress )
        {
            switch( strGroup )
            {
                // The system group offers only "D" and hides the dot key.
                case "guidsystemdevice" :
                    BtnDot.Visible  = false ;
                    ComboDeviceType.Items.Add( "D" ) ;
                    m_Tbl[ 0x00 ] = "D" ;
                    break ;

                // The bit group keeps the dot key and lists TS/TC/SS/SC/CS/CC where the word group
                // has TN/SN/CN.
                case "guibitdevice" :
                    ComboDeviceType.Items.AddRange( new object[]{
                    "X", "Y", "M", "SM", "L", "F", "V", "S", "B", "SB", "TS", "TC", "SS", "SC", "CS", "CC", "D", "SD", "W", 
                    "SW", "R", "ZR", "0R", "1R", "2R", "3R", "4R", "5R", "6R", "7R", "8R", "9R", "10R", "11R", 
                    "12R", "13R", "14R", "15R", "16R", "17R", "18R", "19R", "20R", "21R", "22R", "23R", "24R", "25R", 
                    "26R", "27R", "28R", "29R", "30R", "31R", "%MR", "U3E0-", "U3E1-", "U3E2-", "U3E3-"} ) ;
                    // The keys are compared with byte 2 of a parsed device item in DoDataExchange;
                    // the value is the prefix shown in the combo and cut off the front of the
                    // formatted address.
                    m_Tbl[ 0x00 ] = "D" ;
                    m_Tbl[ 0x01 ] = "SD" ;
                    m_Tbl[ 0x02 ] = "W" ;
                    m_Tbl[ 0x03 ] = "SW" ;
                    m_Tbl[ 0x80 ] = "X" ;
                    m_Tbl[ 0x81 ] = "Y" ;
                    m_Tbl[ 0x82 ] = "M" ;
                    m_Tbl[ 0x83 ] = "SM" ;
                    m_Tbl[ 0x84 ] = "L" ;
                    m_Tbl[ 0x85 ] = "F" ;
                    m_Tbl[ 0x86 ] = "V" ;
                    m_Tbl[ 0x87 ] = "S" ;
                    m_Tbl[ 0x88 ] = "B" ;
                    m_Tbl[ 0x89 ] = "SB" ;
                    m_Tbl[ 0xe0 ] = "TS" ;
                    m_Tbl[ 0xe1 ] = "TC" ;
                    m_Tbl[ 0xe2 ] = "CS" ;
                    m_Tbl[ 0xe3 ] = "CC" ;
                    m_Tbl[ 0xe4 ] = "SS" ;
                    m_Tbl[ 0xe5 ] = "SC" ;
                    m_Tbl[ 0x0e ] = "ZR" ;
                    m_Tbl[ 0x0f ] = "R" ;
                    m_Tbl[ 0x10 ] = "0R" ;
                    m_Tbl[ 0x11 ] = "1R" ;
                    m_Tbl[ 0x12 ] = "2R" ;
                    m_Tbl[ 0x13 ] = "3R" ;
                    m_Tbl[ 0x14 ] = "4R" ;
                    m_Tbl[ 0x15 ] = "5R" ;
                    m_Tbl[ 0x16 ] = "6R" ;
                    m_Tbl[ 0x17 ] = "7R" ;
                    m_Tbl[ 0x18 ] = "8R" ;
                    m_Tbl[ 0x19 ] = "9R" ;
                    m_Tbl[ 0x1a ] = "10R" ;
                    m_Tbl[ 0x1b ] = "11R" ;
                    m_Tbl[ 0x1c ] = "12R" ;
                    m_Tbl[ 0x1d ] = "13R" ;
                    m_Tbl[ 0x1e ] = "14R" ;
                    m_Tbl[ 0x1f ] = "15R" ;
                    m_Tbl[ 0x20 ] = "16R" ;
                    m_Tbl[ 0x21 ] = "17R" ;
                    m_Tbl[ 0x22 ] = "18R" ;
                    m_Tbl[ 0x23 ] = "19R" ;
                    m_Tbl[ 0x24 ] = "20R" ;
                    m_Tbl[ 0x25 ] = "21R" ;
                    m_Tbl[ 0x26 ] = "22R" ;
                    m_Tbl[ 0x27 ] = "23R" ;
                    m_Tbl[ 0x28 ] = "24R" ;
                    m_Tbl[ 0x29 ] = "25R" ;
                    m_Tbl[ 0x2a ] = "26R" ;
                    m_Tbl[ 0x2b ] = "27R" ;
                    m_Tbl[ 0x2c ] = "28R" ;
                    m_Tbl[ 0x2d ] = "29R" ;
                    m_Tbl[ 0x2e ] = "30R" ;
                    m_Tbl[ 0x2f ] = "31R" ;
                    m_Tbl[ 0x34 ] = "%MR" ;
                    m_Tbl[ 0x35 ] = "U3E0-" ;
                    m_Tbl[ 0x36 ] = "U3E1-" ;
                    m_Tbl[ 0x37 ] = "U3E2-" ;
                    m_Tbl[ 0x38 ] = "U3E3-" ;
                    break ;

                // Same prefixes as the bit group except the TN/SN/CN entries, and the dot key is
                // hidden.
                case "guiworddevice" :
                    BtnDot.Visible  = false ;
                    ComboDeviceType.Items.AddRange( new object[]{
                    "X", "Y", "M", "SM", "L", "F", "V", "S", "B", "SB", "TN", "SN", "CN", "D", "SD", "W", 
                    "SW", "R", "ZR", "0R", "1R", "2R", "3R", "4R", "5R", "6R", "7R", "8R", "9R", "10R", "11R", 
                    "12R", "13R", "14R", "15R", "16R", "17R", "18R", "19R", "20R", "21R", "22R", "23R", "24R", "25R", 
                    "26R", "27R", "28R", "29R", "30R", "31R", "%MR", "U3E0-", "U3E1-", "U3E2-", "U3E3-"} ) ;
                    m_Tbl[ 0x00 ] = "D" ;
                    m_Tbl[ 0x01 ] = "SD" ;
                    m_Tbl[ 0x02 ] = "W" ;
                    m_Tbl[ 0x03 ] = "SW" ;
                    m_Tbl[ 0x80 ] = "X" ;
                    m_Tbl[ 0x81 ] = "Y" ;
                    m_Tbl[ 0x82 ] = "M" ;
                    m_Tbl[ 0x83 ] = "SM" ;
                    m_Tbl[ 0x84 ] = "L" ;
                    m_Tbl[ 0x85 ] = "F" ;
                    m_Tbl[ 0x86 ] = "V" ;
                    m_Tbl[ 0x87 ] = "S" ;
                    m_Tbl[ 0x88 ] = "B" ;
                    m_Tbl[ 0x89 ] = "SB" ;
                    m_Tbl[ 0x60 ] = "TN" ;
                    m_Tbl[ 0x61 ] = "CN" ;
                    m_Tbl[ 0x62 ] = "SN" ;
                    m_Tbl[ 0x0e ] = "ZR" ;
                    m_Tbl[ 0x0f ] = "R" ;
                    m_Tbl[ 0x10 ] = "0R" ;
                    m_Tbl[ 0x11 ] = "1R" ;
                    m_Tbl[ 0x12 ] = "2R" ;
                    m_Tbl[ 0x13 ] = "3R" ;
                    m_Tbl[ 0x14 ] = "4R" ;
                    m_Tbl[ 0x15 ] = "5R" ;
                    m_Tbl[ 0x16 ] = "6R" ;
                    m_Tbl[ 0x17 ] = "7R" ;
                    m_Tbl[ 0x18 ] = "8R" ;
                    m_Tbl[ 0x19 ] = "9R" ;
                    m_Tbl[ 0x1a ] = "10R" ;
                    m_Tbl[ 0x1b ] = "11R" ;
                    m_Tbl[ 0x1c ] = "12R" ;
                    m_Tbl[ 0x1d ] = "13R" ;
                    m_Tbl[ 0x1e ] = "14R" ;
                    m_Tbl[ 0x1f ] = "15R" ;
                    m_Tbl[ 0x20 ] = "16R" ;
                    m_Tbl[ 0x21 ] = "17R" ;
                    m_Tbl[ 0x22 ] = "18R" ;
                    m_Tbl[ 0x23 ] = "19R" ;
                    m_Tbl[ 0x24 ] = "20R" ;
                    m_Tbl[ 0x25 ] = "21R" ;
                    m_Tbl[ 0x26 ] = "22R" ;
                    m_Tbl[ 0x27 ] = "23R" ;
                    m_Tbl[ 0x28 ] = "24R" ;
                    m_Tbl[ 0x29 ] = "25R" ;
                    m_Tbl[ 0x2a ] = "26R" ;
                    m_Tbl[ 0x2b ] = "27R" ;
                    m_Tbl[ 0x2c ] = "28R" ;
                    m_Tbl[ 0x2d ] = "29R" ;
                    m_Tbl[ 0x2e ] = "30R" ;
                    m_Tbl[ 0x2f ] = "31R" ;
                    m_Tbl[ 0x34 ] = "%MR" ;
                    m_Tbl[ 0x35 ] = "U3E0-" ;
                    m_Tbl[ 0x36 ] = "U3E1-" ;
                    m_Tbl[ 0x37 ] = "U3E2-" ;
                    m_Tbl[ 0x38 ] = "U3E3-" ;
                    break ;
            }
        }

		/// <summary>
		/// デバイスアドレスコントロールにデータを表示、デバイスアドレスコントロールからデータを更新する。
		/// </summary>
		/// <param name="bSave">true：デバイスアドレスコントロールからデータを更新する　false：デバイスアドレスコントロールにデータを表示する</param>
		/// <returns>0：正常終了　0以外：エラー終了</returns>
		public override UInt32 DoDataExchange( bool bSave )
		{
            // Group not yet set (or set to an unknown value): there is no table to map a device
            // item back to a prefix.
            if( m_Tbl.Count == 0x00 )
            {
                return( UInt32.MaxValue ) ;
            }

            Byte[]      bDeviceItem = null ;
            string      strAddress ;
            bool        bBit ;

            try
            {
                // A missing or non-numeric model throws here and lands in the catch, which returns
                // the error value.
                UInt16 usModel = Convert.ToUInt16( m_api[ "dev,model" ] ) ;

                strAddress = null ;
                if( bSave == true )
                {
                    // Save needs both a chosen prefix and some address text; otherwise it fails
                    // without touching the stored address.
                    if( ( ComboDeviceType.SelectedIndex == -1 ) || ( EditAddress.Text.Length == 0x00 ) )
                    {
                        return( UInt32.MaxValue ) ;
                    }
                    
                    // Unit 0 adds nothing, so e.g. unit 2, "D", "100" gives "2/D100", while unit 0
                    // gives "D100".
                    if( udUnitNo.Value != 0x00 )
                    {
                        strAddress = udUnitNo.Value.ToString() + "/" ;
                    }
                    strAddress = strAddress + ComboDeviceType.Text + EditAddress.Text ;
                    bBit = Group == "guibitdevice" ;
                    // The address is parsed into a device item and then formatted back, and it is
                    // the formatted text that gets stored. Any step failing, or a string over 32
                    // characters, skips the store.
                    if( ( strAddress.Length <= 32 ) &&
                        ( m_api.StringToDeviceItem( usModel , strAddress , ref bDeviceItem , bBit ) == 0x00 ) &&
                        ( m_api.DeviceItemToString( usModel , bDeviceItem , ref strAddress , bBit ) == 0x00 ) )
                    {
                        // In the system group the parsed item must also pass IsSystemDeviceItem;
                        // the other groups accept any item that parses.
                        if( ( Group != "guidsystemdevice" ) || ( m_api.IsSystemDeviceItem( bDeviceItem ) == true ) )
                        {
                            m_api[ "dev,address" ] = strAddress ;
                           return 0x00 ;
                        }
                    }
                    // On any rejection the address text is selected so the next keypad press
                    // replaces it.
                    EditAddress.SelectAll();
                    EditAddress.Focus();
                }
                else
                {
                    string s ;

                    bBit = Group == "guibitdevice" ;

                    // Load path: split the stored address back into unit, prefix and number for
                    // display.
                    strAddress = (string)m_api["dev,address"];
                    if( ( strAddress != null ) &&
                        ( m_api.StringToDeviceItem( usModel , strAddress , ref bDeviceItem , bBit ) == 0x00 ) )
                    {
                        if( ( Group != "guidsystemdevice" ) || ( m_api.IsSystemDeviceItem( bDeviceItem ) == true ) )
                        {
                            // デバイス表記方法
                            m_api.DeviceItemToString( usModel , bDeviceItem , ref strAddress , bBit ) ;

                            // The cast to Int32 matters: the table keys were added as boxed int
                            // literals, and a boxed Byte key would not match them.
                            s = ( string )m_Tbl[ ( Int32 )bDeviceItem[ 2 ] ] ;
                            // A prefix found here means the item can be shown; otherwise control
                            // falls through to the default-address path below.
                            if( ( s != null ) && ( s.Length > 0x00 ) )
                            {
                                // ユニット番号
                                Int32 i = strAddress.IndexOf( '/' ) ;
                                // Text before '/' is the unit number, e.g. "2/D100" sets the
                                // spinner to 2 and leaves "D100".
                                if( i != -1 )
                                {
                                    udUnitNo.Value = Convert.ToDecimal( strAddress.Substring( 0x00 , i ) ) ;
                                    udUnitNo.Update();
                                    strAddress = strAddress.Substring( i + 1 ) ;
                                }
                                else
                                {
                                    udUnitNo.Value = 0 ;
                                    udUnitNo.Update();
                                }
                                // With the DropDownList style this selects the matching list
                                // entry.
                                ComboDeviceType.Text = s ;
                                // Drops the prefix length from the front, e.g. "D100" with prefix
                                // "D" leaves "100"; this relies on the formatted address starting
                                // with the table's prefix.
                                EditAddress.Text = strAddress.Substring( s.Length ) ;
                                return 0x00 ;
                            }
                        }
                    }

                    // Area type 0, 1 or 2 picks the default address for the system, bit or word
                    // group respectively.
                    Byte bAreaType = 0 ;
                    if( Group == "guidsystemdevice" )
                    {
                        bAreaType = 0 ;
                    }
                    else if( Group == "guibitdevice" )
                    {
                        bAreaType = 1 ;
                    }
                    else
                    {
                        bAreaType = 2 ;
                    }

                    // When the stored address is missing or unusable, a default for the model and
                    // area is formatted, stored, and then shown through the same load path by
                    // calling this method again.
                    if( ( m_api.GetDefaultAddress( usModel , bAreaType , ref bDeviceItem ) == 0 ) &&
                        ( m_api.DeviceItemToString( usModel , bDeviceItem , ref strAddress , bBit ) == 0 ) )
                    {
                        m_api[ "dev,address" ] = strAddress ;
                        return( DoDataExchange( bSave ) ) ;
                    }
                }
            }
            catch
            {
                // Any exception from conversion, parsing or substring work is reported as the
                // generic error value.
                return( UInt32.MaxValue ) ;
            }
			return( UInt32.MaxValue );
		}

		/// <summary>
		/// デバイスアドレスコントロールにデータを表示、デバイスアドレスコントロールからデータを更新する。
		/// </summary>
		/// <param name="bSave">true：デバイスアドレスコントロールからデータを更新する　false：デバイスアドレスコントロールにデータを表示する</param>
		/// <returns>0：正常終了　0以外：エラー終了</returns>
		public override UInt32 UpdateData( bool bSave )
		{
			// With no m_api there is nothing to read or write, so both directions fail.
			if( m_api == null ) return( UInt32.MaxValue );

			UInt32 Ret = DoDataExchange( bSave ) ;

			if( Ret != 0x00 )
			{
                // Only a failed save beeps, and only while the control is visible; a failed load
                // is silent.
                if( ( bSave == true ) && ( base.Visible == true ) )
                {
                    MessageBeep( 0x00 ) ;
                }
            }

			return( Ret );
		}

        #region Private Method

        void Button_Click( object sender , EventArgs e )
        {
            // Enter, Clear and Back are matched by reference before the fallback, which inserts
            // the caption of any other button.
            if( sender == BtnEnt )
            {
                ActionEnter() ;
                return ;
            }
            if( sender == BtnClr )
            {
                ActionClear() ;
                return ;
            }
            if( sender == BtnBack )
            {
                ActionBack() ;
                return ;
            }

            AddAddressString( ( ( Button )sender ).Text ) ;
        }

        /// <summary>
        /// Deletes the selection if there is one, otherwise the single character before the caret.
        /// E.g. "100" with the caret at 3 and no selection gives i=2 and length 1, leaving "10"
        /// with the caret at 2.
        /// </summary>
        void ActionBack()
        {
            int i = EditAddress.SelectionStart ;
            int iLength = EditAddress.SelectionLength ;
            string s = EditAddress.Text ;

            // With the caret at the start and nothing selected there is nothing before it to
            // delete, so only focus is restored.
            if( ( iLength == 0x00 ) && ( i == 0 ) )
            {
                EditAddress.Select( 0 , 0 ) ;
                EditAddress.Focus() ;
                return ;
            }
            if( iLength <= 0x00 )
            {
                iLength = 0x01 ;
                i -= 0x01 ;
            }
            s = s.Remove( i , iLength ) ;
            EditAddress.Text = s ;
            EditAddress.Select( i , 0 ) ;
            EditAddress.Focus() ;
        }

        /// <summary>
        /// Succeeds only when a prefix is chosen, the address is non-empty and UpdateData(true)
        /// stores it; the control is then closed through PerformClosed, and otherwise it beeps.
        /// </summary>
        void ActionEnter()
        {
            if( ComboDeviceType.SelectedIndex == -1 )
            {
                ComboDeviceType.SelectAll() ;
                ComboDeviceType.Focus() ;
                MessageBeep( 0x00 ) ;
                return ;
            }
            if( ( EditAddress.Text.Length == 0x00 ) || ( UpdateData( true ) != 0x00 ) )
            {
                MessageBeep( 0x00 ) ;
            }
            else
            {
                PerformClosed( this , new EventArgs() ) ;
            }
        }

        /// <summary>
        /// Clears only the address text; the unit number and prefix keep their values.
        /// </summary>
        void ActionClear()
        {
            EditAddress.Clear() ;
            EditAddress.Focus() ;
        }

        /// <summary>
        /// Replaces the selection with the given text, or inserts it at the caret. E.g. "100" with
        /// "00" selected from 1 and strAdd "5" gives "15" with the caret at 2.
        /// </summary>
        void AddAddressString( string strAdd )
        {
            int i = EditAddress.SelectionStart ;
            int iLength = EditAddress.SelectionLength ;
            string s = EditAddress.Text ;

            if( iLength > 0x00 )
            {
                s = s.Remove( i , iLength ) ;
            }
            s = s.Insert( i , strAdd ) ;
            EditAddress.Text = s ;
            EditAddress.Select( i + strAdd.Length , 0 ) ;
            EditAddress.Focus() ;
        }

        /// <summary>
        /// Allows only single characters between Minimum and Maximum (with 0 and 4, the keys '0' to
        /// '4') plus backspace (0x08). The comparison uses the first character of each bound's
        /// text, so it only holds for single-digit bounds.
        /// </summary>
        private void udUnitNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if( ( e.KeyChar < Convert.ToChar( udUnitNo.Minimum.ToString() ) ) ||
                ( Convert.ToChar( udUnitNo.Maximum.ToString() ) < e.KeyChar ) )
            {
                if( e.KeyChar != 0x08 )
                {
                    e.Handled = true ;
                }
            }
        }

        #endregion

        /// <summary>
        /// Prefix table filled by ControlInitialize; the key is byte 2 of a device item and the
        /// value is the prefix string.
        /// </summary>
        public Hashtable m_Tbl ;

        /// <summary>
        /// Keeps the keypad buttons whose Click events the constructor wired to Button_Click.
        /// </summary>
        Button[] m_btButton ;
    }
}
