/*
 * Stand-in for the host settings editor's base library: an IP address entry of four fields of 0
 * to 255, whose Text reads and sets "a.b.c.d".
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public class IPControl : UserControl
	{
		NumericUpDown[] m_udField = new NumericUpDown[ 4 ] ;

		public IPControl()
		{
			for( int i = 0 ; i < m_udField.Length ; i++ )
			{
				m_udField[ i ] = new NumericUpDown() ;
				m_udField[ i ].Maximum = 255 ;
				m_udField[ i ].Location = new Point( i * 48 , 0 ) ;
				m_udField[ i ].Width = 44 ;
				Controls.Add( m_udField[ i ] ) ;
			}
		}

		public override string Text
		{
			get
			{
				return( String.Format( "{0}.{1}.{2}.{3}" , m_udField[ 0 ].Value , m_udField[ 1 ].Value ,
					m_udField[ 2 ].Value , m_udField[ 3 ].Value ) ) ;
			}
			set
			{
				string[] strPart = ( value ?? "" ).Split( '.' ) ;
				for( int i = 0 ; i < m_udField.Length ; i++ )
				{
					Byte b = 0 ;
					if( strPart.Length == m_udField.Length )
					{
						Byte.TryParse( strPart[ i ] , out b ) ;
					}
					m_udField[ i ].Value = b ;
				}
			}
		}
	}
}
