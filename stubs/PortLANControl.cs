/*
 * Stand-in for the host settings editor's base library: the LAN port panel. Its own-port spinner
 * "udMyPort" is enabled in server mode and keeps "[node],MyPort".
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public class PortLANControl : DriverControl
	{
		public enum enMode { Client , Server }

		Label m_lbMyPort = new Label() ;
		NumericUpDown m_udMyPort = new NumericUpDown() ;
		enMode m_enMode ;

		public PortLANControl()
		{
			m_lbMyPort.Text = "Own port" ;
			m_lbMyPort.Location = new Point( 8 , 10 ) ;
			m_udMyPort.Name = "udMyPort" ;
			m_udMyPort.Maximum = 65535 ;
			m_udMyPort.Location = new Point( 112 , 8 ) ;
			Controls.Add( m_lbMyPort ) ;
			Controls.Add( m_udMyPort ) ;
			TcpMode = enMode.Client ;
		}

		public enMode TcpMode
		{
			get { return( m_enMode ) ; }
			set
			{
				m_enMode = value ;
				m_udMyPort.Enabled = ( value == enMode.Server ) ;
			}
		}

		public Control ControlGet( string strName )
		{
			return( Controls[ strName ] ) ;
		}

		public override UInt32 DoDataExchange( bool bSave )
		{
			if( bSave )
			{
				m_api[ "[node],MyPort" ] = ( int )m_udMyPort.Value ;
			}
			else
			{
				m_udMyPort.Value = Convert.ToDecimal( m_api[ "[node],MyPort" ] ) ;
			}
			return( 0 ) ;
		}
	}
}
