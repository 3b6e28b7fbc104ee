/*
 * Stand-in for the host settings editor's base library: the base of the driver settings controls.
 * It keeps the group's name and the titles of its settings, copies settings between the controls
 * and m_api, and raises Closed for the host.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public class DriverControl : UserControl
	{
		/// <summary>
		/// The driver API of the device being edited. The host sets it before Group.
		/// </summary>
		public DriverApi m_api ;

		/// <summary>
		/// Settings key to its title.
		/// </summary>
		public Hashtable m_TitleTbl = new Hashtable() ;

		/// <summary>
		/// Raised when the control is done and the host may close it.
		/// </summary>
		public event EventHandler Closed ;

		string m_strGroup ;

		public virtual string Group
		{
			get { return( m_strGroup ) ; }
			set { m_strGroup = value ; }
		}

		/// <returns>0：正常終了　0以外：エラー終了</returns>
		public virtual UInt32 DoDataExchange( bool bSave )
		{
			return( 0 ) ;
		}

		public virtual UInt32 UpdateData( bool bSave )
		{
			if( m_api == null ) return( UInt32.MaxValue ) ;
			return( DoDataExchange( bSave ) ) ;
		}

		public void DDX_Text( bool bSave , Control ctrl , string strKey )
		{
			if( bSave )
			{
				m_api[ strKey ] = ctrl.Text ;
			}
			else
			{
				ctrl.Text = Convert.ToString( m_api[ strKey ] ) ;
			}
		}

		public void SetDefaultValue( bool bShow )
		{
			foreach( string strKey in m_TitleTbl.Keys )
			{
				m_api[ strKey ] = m_api.GetDefaultValue( strKey ) ;
			}
			if( bShow )
			{
				DoDataExchange( false ) ;
			}
		}

		public void PerformClosed( object sender , EventArgs e )
		{
			if( Closed != null )
			{
				Closed( sender , e ) ;
			}
		}
	}
}
