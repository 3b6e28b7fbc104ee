/*
 * One test a job of ../shared/JOBS.md, then the rules and error paths they rest on. The controls
 * are joined as the start joins them: a DriverApi from defaults, m_api set before Group, UpdateData,
 * and a shown Form so that the keypad's keys can be clicked.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.MIT_QNUE;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace BradeVel.Drivers.MIT_QNUE.Tests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so every test gets its own form and a closed
	/// count of 0, and Dispose disposes that form.
	/// </summary>
	public class ControlTests : IDisposable
	{
		Form m_form = new Form() ;
		int m_iClosed ;

		public void Dispose()
		{
			m_form.Dispose() ;
		}

		static DriverApi Api( string strKey , object value , string strKey2 , object value2 )
		{
			Hashtable defaultTbl = new Hashtable() ;
			defaultTbl[ strKey ] = value ;
			defaultTbl[ strKey2 ] = value2 ;
			return( new DriverApi( defaultTbl ) ) ;
		}

		/// <summary>
		/// Joins the control in the same order as Program.ShowDevice, so the control's state at
		/// load matches the example's.
		/// </summary>
		MIT_QNUE_DeviceControl Device( string strGroup , string strAddress )
		{
			MIT_QNUE_DeviceControl ctrl = new MIT_QNUE_DeviceControl() ;
			ctrl.m_api = Api( "dev,model" , 0 , "dev,address" , strAddress ) ;
			ctrl.Group = strGroup ;
			ctrl.UpdateData( false ) ;
			ctrl.Closed += delegate { m_iClosed++ ; } ;
			m_form.Controls.Add( ctrl ) ;
			m_form.Show() ;
			return( ctrl ) ;
		}

		/// <summary>
		/// Looks only among direct children by Name; a missing name gives null, and a control of
		/// another type throws InvalidCastException.
		/// </summary>
		static T Get<T>( Control ctrl , string strName ) where T : Control
		{
			return( ( T )ctrl.Controls[ strName ] ) ;
		}

		/// <summary>
		/// Keypad buttons are named "Btn" plus the key, such as "Btn0" or "BtnEnt". They are
		/// clicked in the given order.
		/// </summary>
		static void Click( Control ctrl , params string[] strKeys )
		{
			foreach( string strKey in strKeys )
			{
				Get<Button>( ctrl , "Btn" + strKey ).PerformClick() ;
			}
		}

		// Job 1
		[Theory]
		[InlineData( "guidsystemdevice" , false , 0x00 , "D" , "X" )]
		[InlineData( "guibitdevice" , true , 0xe4 , "SS" , "TN" )]
		[InlineData( "guiworddevice" , false , 0x60 , "TN" , "TS" )]
		public void GroupFillsAreaListAndTable( string strGroup , bool bDot , int iCode , string strHas , string strLacks )
		{
			MIT_QNUE_DeviceControl ctrl = Device( strGroup , null ) ;
			ComboBox combo = Get<ComboBox>( ctrl , "ComboDeviceType" ) ;

			Assert.True( combo.Items.Contains( strHas ) ) ;
			Assert.False( combo.Items.Contains( strLacks ) ) ;
			// Expects the control's table to pair each area code with its name as DriverApi does:
			// 0xe4 with SS and 0x60 with TN.
			Assert.Equal( strHas , ctrl.m_Tbl[ iCode ] ) ;
			Assert.Equal( combo.Items.Count , ctrl.m_Tbl.Count ) ;
			// Only the bit group shows the dot, since StringToDeviceItem accepts a ".bit" suffix
			// only when bBit is true.
			Assert.Equal( bDot , Get<Button>( ctrl , "BtnDot" ).Visible ) ;
		}

		// Job 2
		[Fact]
		public void ShowSplitsStoredAddress()
		{
			MIT_QNUE_DeviceControl ctrl = Device( "guibitdevice" , "2/W1A0" ) ;

			Assert.Equal( 2m , Get<NumericUpDown>( ctrl , "udUnitNo" ).Value ) ;
			Assert.Equal( "W" , Get<ComboBox>( ctrl , "ComboDeviceType" ).Text ) ;
			// W is a hex area, so the number is shown in the hex digits that DeviceItemToString
			// writes.
			Assert.Equal( "1A0" , Get<TextBox>( ctrl , "EditAddress" ).Text ) ;
		}

		// Job 2: a stored address the group can't show gives way to the group's default.
		[Theory]
		[InlineData( "guiworddevice" , "TS10" , "D0" )]
		[InlineData( "guidsystemdevice" , "2/D100" , "D0" )]
		[InlineData( "guibitdevice" , null , "X0" )]
		public void UnusableStoredAddressFallsBackToDefault( string strGroup , string strAddress , string strDefault )
		{
			// TS exists only for bit access. IsSystemDeviceItem needs unit 0 and area D. Null is
			// no address at all. GetDefaultAddress gives area D for the system and word groups and
			// X for the bit group, each with number 0, so "D0" or "X0" is expected back in api.
			MIT_QNUE_DeviceControl ctrl = Device( strGroup , strAddress ) ;

			Assert.Equal( strDefault , ctrl.m_api[ "dev,address" ] ) ;
			Assert.Equal( strDefault.Substring( 0 , 1 ) , Get<ComboBox>( ctrl , "ComboDeviceType" ).Text ) ;
			Assert.Equal( "0" , Get<TextBox>( ctrl , "EditAddress" ).Text ) ;
		}

		// Job 3
		[Fact]
		public void KeysThenEnterStoreDriverSpellingAndClose()
		{
			MIT_QNUE_DeviceControl ctrl = Device( "guibitdevice" , "2/W1A0" ) ;
			TextBox edit = Get<TextBox>( ctrl , "EditAddress" ) ;

			// Clr then 0, 0, A, F gives "00AF"; selecting index 1 and pressing 1 replaces the
			// second 0 with 1, giving "01AF". Enter is expected to store the driver's spelling, so
			// the leading zero is dropped and the unit prefix is kept: "2/W1AF".
			Click( ctrl , "Clr" , "0" , "0" , "A" , "F" ) ;
			edit.Select( 1 , 1 ) ;
			Click( ctrl , "1" ) ;
			Assert.Equal( "01AF" , edit.Text ) ;
			Click( ctrl , "Ent" ) ;

			Assert.Equal( "2/W1AF" , ctrl.m_api[ "dev,address" ] ) ;
			Assert.Equal( 1 , m_iClosed ) ;
		}

		// Job 3: refused entries store nothing and leave the keypad open.
		[Theory]
		[InlineData( "guibitdevice" , 0 , null , "100" )]
		[InlineData( "guibitdevice" , 0 , "W" , "" )]
		[InlineData( "guibitdevice" , 0 , "D" , "1A" )]
		[InlineData( "guidsystemdevice" , 1 , "D" , "100" )]
		public void EnterRefusesBadEntry( string strGroup , int iUnit , string strArea , string strText )
		{
			// The cases are no area, an empty number, the hex digit A in the decimal area D, and
			// unit 1 in the system group. Each must leave "D5" stored and raise no Closed.
			MIT_QNUE_DeviceControl ctrl = Device( strGroup , "D5" ) ;
			ComboBox combo = Get<ComboBox>( ctrl , "ComboDeviceType" ) ;
			TextBox edit = Get<TextBox>( ctrl , "EditAddress" ) ;
			Get<NumericUpDown>( ctrl , "udUnitNo" ).Value = iUnit ;
			combo.SelectedIndex = ( strArea == null ) ? -1 : combo.Items.IndexOf( strArea ) ;
			edit.Text = strText ;

			Click( ctrl , "Ent" ) ;

			Assert.Equal( "D5" , ctrl.m_api[ "dev,address" ] ) ;
			Assert.Equal( 0 , m_iClosed ) ;
			// When an area and a number were given, the whole entry is expected to be selected for
			// retyping.
			if( ( strArea != null ) && ( strText.Length > 0 ) )
			{
				Assert.Equal( strText.Length , edit.SelectionLength ) ;
			}
		}

		[Theory]
		[InlineData( 3 , 0 , "1AF" , 2 )]
		[InlineData( 1 , 2 , "1F" , 1 )]
		[InlineData( 0 , 0 , "1A0F" , 0 )]
		public void BackDeletesBeforeCaretOrSelection( int iStart , int iLength , string strLeft , int iCaret )
		{
			// Shown as "1A0F". A caret at 3 deletes the 0 before it, giving "1AF" with the caret
			// at 2. The selection "A0" is removed whole, giving "1F". A caret at 0 has nothing
			// before it, so nothing changes.
			MIT_QNUE_DeviceControl ctrl = Device( "guibitdevice" , "W1A0F" ) ;
			TextBox edit = Get<TextBox>( ctrl , "EditAddress" ) ;
			edit.Select( iStart , iLength ) ;

			Click( ctrl , "Back" ) ;

			Assert.Equal( strLeft , edit.Text ) ;
			Assert.Equal( iCaret , edit.SelectionStart ) ;
		}

		// Job 4
		[Theory]
		[InlineData( '0' , false )]
		[InlineData( '4' , false )]
		[InlineData( '\b' , false )]
		[InlineData( '5' , true )]
		[InlineData( 'a' , true )]
		public void UnitFieldLetsOnlyZeroToFourAndBackspace( char c , bool bBlocked )
		{
			NumericUpDown ud = Get<NumericUpDown>( Device( "guibitdevice" , null ) , "udUnitNo" ) ;
			KeyPressEventArgs e = new KeyPressEventArgs( c ) ;

			// OnKeyPress is protected, so it is called by reflection; Handled true means the key
			// was blocked.
			typeof( Control ).GetMethod( "OnKeyPress" , BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( ud , new object[] { e } ) ;

			Assert.Equal( bBlocked , e.Handled ) ;
		}

		// Job 5
		[Fact]
		public void MachineLanEditsIpAddressAndDefaultRestoresIt()
		{
			MIT_QNUE_MachineLANControl ctrl = new MIT_QNUE_MachineLANControl() ;
			ctrl.m_api = Api( "[node],IpAddress" , "127.0.0.1" , "[node],MyPort" , 5000 ) ;
			m_form.Controls.Add( ctrl ) ;
			m_form.Show() ;
			Control ip = ctrl.Controls[ "IpCtrlIpAddress" ] ;

			Assert.Equal( Get<Label>( ctrl , "lbIPAddress" ).Text , ctrl.m_TitleTbl[ "[node],IpAddress" ] ) ;
			ctrl.UpdateData( false ) ;
			Assert.Equal( "127.0.0.1" , ip.Text ) ;
			ip.Text = "127.0.0.2" ;
			ctrl.UpdateData( true ) ;
			Assert.Equal( "127.0.0.2" , ctrl.m_api[ "[node],IpAddress" ] ) ;

			// Expected to restore every titled key from the defaults and to show the restored
			// value again.
			Get<Button>( ctrl , "btDefault" ).PerformClick() ;

			Assert.Equal( "127.0.0.1" , ctrl.m_api[ "[node],IpAddress" ] ) ;
			Assert.Equal( "127.0.0.1" , ip.Text ) ;
		}

		// Job 6
		[Fact]
		public void PortPanelIsServerModeWithBoundedPort()
		{
			MIT_QNUE_PortLANControl ctrl = new MIT_QNUE_PortLANControl() ;
			ctrl.m_api = Api( "[node],IpAddress" , "127.0.0.1" , "[node],MyPort" , 5000 ) ;
			NumericUpDown ud = ( NumericUpDown )ctrl.ControlGet( "udMyPort" ) ;

			Assert.Equal( PortLANControl.enMode.Server , ctrl.TcpMode ) ;
			ctrl.UpdateData( false ) ;
			Assert.Equal( 5000m , ud.Value ) ;
			ud.Value = 1024 ;
			ctrl.UpdateData( true ) ;
			Assert.Equal( 1024 , ctrl.m_api[ "[node],MyPort" ] ) ;
			ud.Value = 65534 ;
			// NumericUpDown throws outside its Minimum and Maximum, so these throws set the
			// expected range at 1024 to 65534, narrower than the base panel's 65535 maximum.
			Assert.Throws<ArgumentOutOfRangeException>( () => ud.Value = 1023 ) ;
			Assert.Throws<ArgumentOutOfRangeException>( () => ud.Value = 65535 ) ;
		}
	}
}
