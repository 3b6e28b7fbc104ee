/*
 * The start: it does the host settings editor's part for the three controls and no more.
 *   MIT_QNUE.Example.exe guidsystemdevice|guibitdevice|guiworddevice [address]
 *     the device-address keypad; Enter prints "dev,address=<value>" and exits.
 *   MIT_QNUE.Example.exe lan
 *     the machine IP-address and LAN port panels; OK prints each setting as "key=value" and exits.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.MIT_QNUE.Example
{
	static class Program
	{
		[STAThread]
		static int Main( string[] args )
		{
			// With no arguments there is neither a group nor the LAN choice to show, so the
			// program exits with 2 and never builds a form; 0 is returned only after a form has
			// run.
			if( args.Length == 0 )
			{
				Console.Error.WriteLine( "usage: MIT_QNUE.Example.exe guidsystemdevice|guibitdevice|guiworddevice [address] | lan" ) ;
				return( 2 ) ;
			}
			Form form = new Form() ;
			form.Text = args[ 0 ] ;
			// Only the exact lowercase "lan" picks the LAN panels; any other first argument goes
			// unchecked into the device control's Group.
			if( args[ 0 ] == "lan" )
			{
				ShowLan( form ) ;
			}
			else
			{
				ShowDevice( form , args ) ;
			}
			// Run blocks until the form closes, so the output lines are printed before Main
			// returns 0.
			Application.Run( form ) ;
			return( 0 ) ;
		}

		static void ShowDevice( Form form , string[] args )
		{
			Hashtable defaultTbl = new Hashtable() ;
			defaultTbl[ "dev,model" ] = 0 ;
			// DriverApi copies this table as its working settings, so api["dev,address"] starts as
			// the given address, or null when none is given.
			defaultTbl[ "dev,address" ] = ( args.Length > 1 ) ? args[ 1 ] : null ;
			DriverApi api = new DriverApi( defaultTbl ) ;

			MIT_QNUE_DeviceControl ctrl = new MIT_QNUE_DeviceControl() ;
			// m_api must be set before Group and UpdateData, because UpdateData returns
			// UInt32.MaxValue and loads nothing while m_api is null.
			ctrl.m_api = api ;
			ctrl.Group = args[ 0 ] ;
			ctrl.UpdateData( false ) ;
			ctrl.Closed += delegate
			{
				Console.WriteLine( "dev,address=" + api[ "dev,address" ] ) ;
				form.Close() ;
			} ;
			form.Controls.Add( ctrl ) ;
			form.ClientSize = ctrl.Size ;
		}

		static void ShowLan( Form form )
		{
			string[] strKeys = { "[node],IpAddress" , "[node],MyPort" } ;
			Hashtable defaultTbl = new Hashtable() ;
			defaultTbl[ strKeys[ 0 ] ] = "127.0.0.1" ;
			// The port is stored as an int; PortLANControl reads it through Convert.ToDecimal and
			// saves it back as an int.
			defaultTbl[ strKeys[ 1 ] ] = 5000 ;
			DriverApi api = new DriverApi( defaultTbl ) ;

			MIT_QNUE_MachineLANControl machine = new MIT_QNUE_MachineLANControl() ;
			MIT_QNUE_PortLANControl port = new MIT_QNUE_PortLANControl() ;
			machine.m_api = api ;
			// Both panels share one api, so the OK handler can read every key from a single table.
			port.m_api = api ;
			port.Top = machine.Bottom ;
			machine.UpdateData( false ) ;
			port.UpdateData( false ) ;

			Button btOK = new Button() ;
			btOK.Text = "OK" ;
			btOK.Location = new Point( 8 , port.Bottom + 8 ) ;
			btOK.Click += delegate
			{
				// Saving both panels first is what puts the edited values, rather than the
				// defaults, in api.
				machine.UpdateData( true ) ;
				port.UpdateData( true ) ;
				foreach( string strKey in strKeys )
				{
					Console.WriteLine( strKey + "=" + api[ strKey ] ) ;
				}
				form.Close() ;
			} ;
			form.Controls.AddRange( new Control[] { machine , port , btOK } ) ;
			form.ClientSize = new Size( Math.Max( machine.Width , port.Width ) , btOK.Bottom + 8 ) ;
		}
	}
}
