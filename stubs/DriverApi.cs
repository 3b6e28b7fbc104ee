/*
 * Stand-in for the runtime communication driver behind m_api: it keeps the device's settings and
 * converts device addresses "[unit/]AREAnumber[.bit]" to and from device items.
 * A device item is [0] unit, [1] bit or 0xFF, [2] area code, [3..6] number (low byte first).
 */
using System;
using System.Collections;
using System.Globalization;

namespace BradeVel.BaseClasses.EditDriver
{
	public class DriverApi
	{
		// Area names and codes. TS to SC exist only for bit access, TN to SN only for word access.
		static readonly string[] s_strArea = { "D" , "SD" , "W" , "SW" , "X" , "Y" , "M" , "SM" , "L" , "F" ,
			"V" , "S" , "B" , "SB" , "ZR" , "R" , "%MR" , "U3E0-" , "U3E1-" , "U3E2-" , "U3E3-" ,
			"TS" , "TC" , "CS" , "CC" , "SS" , "SC" , "TN" , "CN" , "SN" } ;
		static readonly Byte[] s_bArea = { 0x00 , 0x01 , 0x02 , 0x03 , 0x80 , 0x81 , 0x82 , 0x83 , 0x84 , 0x85 ,
			0x86 , 0x87 , 0x88 , 0x89 , 0x0e , 0x0f , 0x34 , 0x35 , 0x36 , 0x37 , 0x38 ,
			0xe0 , 0xe1 , 0xe2 , 0xe3 , 0xe4 , 0xe5 , 0x60 , 0x61 , 0x62 } ;
		static readonly string s_strHexArea = " X Y B SB W SW " ;
		static readonly string s_strBitArea = " TS TC CS CC SS SC " ;
		static readonly string s_strWordArea = " TN CN SN " ;
		static readonly Hashtable s_AreaTbl = new Hashtable() ;	// code to name

		Hashtable m_DefaultTbl ;
		Hashtable m_Tbl ;

		static DriverApi()
		{
			for( int i = 0 ; i < s_strArea.Length ; i++ )
			{
				s_AreaTbl[ s_bArea[ i ] ] = s_strArea[ i ] ;
			}
			for( int i = 0 ; i < 32 ; i++ )
			{
				s_AreaTbl[ ( Byte )( 0x10 + i ) ] = i + "R" ;
			}
		}

		/// <param name="defaultTbl">the default settings, which the device's settings start as</param>
		public DriverApi( Hashtable defaultTbl )
		{
			m_DefaultTbl = defaultTbl ;
			m_Tbl = new Hashtable( defaultTbl ) ;
		}

		public object this[ string strKey ]
		{
			get { return( m_Tbl[ strKey ] ) ; }
			set { m_Tbl[ strKey ] = value ; }
		}

		public object GetDefaultValue( string strKey )
		{
			return( m_DefaultTbl[ strKey ] ) ;
		}

		static bool InList( string strList , string strName )
		{
			return( strList.Contains( " " + strName + " " ) ) ;
		}

		static bool IsArea( string strName , bool bBit )
		{
			return( !InList( bBit ? s_strWordArea : s_strBitArea , strName ) ) ;
		}

		/// <returns>0：正常終了　0以外：エラー終了</returns>
		public UInt32 StringToDeviceItem( UInt16 usModel , string strAddress , ref Byte[] bItem , bool bBit )
		{
			string s = strAddress.ToUpperInvariant() ;
			UInt32 uiUnit = 0 ;
			Int32 i = s.IndexOf( '/' ) ;
			if( i != -1 )
			{
				if( !UInt32.TryParse( s.Substring( 0 , i ) , NumberStyles.None , null , out uiUnit ) || ( uiUnit > 0xFF ) )
				{
					return( 1 ) ;
				}
				s = s.Substring( i + 1 ) ;
			}

			// The longest area name that the address starts with wins.
			string strArea = null ;
			Byte bArea = 0 ;
			foreach( DictionaryEntry entry in s_AreaTbl )
			{
				string strName = ( string )entry.Value ;
				if( s.StartsWith( strName ) && IsArea( strName , bBit ) &&
					( ( strArea == null ) || ( strName.Length > strArea.Length ) ) )
				{
					strArea = strName ;
					bArea = ( Byte )entry.Key ;
				}
			}
			if( strArea == null )
			{
				return( 1 ) ;
			}
			s = s.Substring( strArea.Length ) ;

			Byte bBitNo = 0xFF ;
			i = s.IndexOf( '.' ) ;
			if( i != -1 )
			{
				if( !bBit || !Byte.TryParse( s.Substring( i + 1 ) , NumberStyles.AllowHexSpecifier , null , out bBitNo ) ||
					( s.Length - i != 2 ) )
				{
					return( 1 ) ;
				}
				s = s.Substring( 0 , i ) ;
			}

			UInt32 uiNumber ;
			NumberStyles style = InList( s_strHexArea , strArea ) ? NumberStyles.AllowHexSpecifier : NumberStyles.None ;
			if( !UInt32.TryParse( s , style , null , out uiNumber ) )
			{
				return( 1 ) ;
			}

			bItem = new Byte[ 7 ] ;
			bItem[ 0 ] = ( Byte )uiUnit ;
			bItem[ 1 ] = bBitNo ;
			bItem[ 2 ] = bArea ;
			BitConverter.GetBytes( uiNumber ).CopyTo( bItem , 3 ) ;
			return( 0 ) ;
		}

		/// <returns>0：正常終了　0以外：エラー終了</returns>
		public UInt32 DeviceItemToString( UInt16 usModel , Byte[] bItem , ref string strAddress , bool bBit )
		{
			string strArea = ( string )s_AreaTbl[ bItem[ 2 ] ] ;
			if( ( strArea == null ) || !IsArea( strArea , bBit ) )
			{
				return( 1 ) ;
			}
			UInt32 uiNumber = BitConverter.ToUInt32( bItem , 3 ) ;
			string s = ( bItem[ 0 ] != 0 ) ? bItem[ 0 ] + "/" : "" ;
			s += strArea + uiNumber.ToString( InList( s_strHexArea , strArea ) ? "X" : "D" ) ;
			if( bItem[ 1 ] != 0xFF )
			{
				s += "." + bItem[ 1 ].ToString( "X" ) ;
			}
			strAddress = s ;
			return( 0 ) ;
		}

		public bool IsSystemDeviceItem( Byte[] bItem )
		{
			return( ( bItem[ 0 ] == 0 ) && ( bItem[ 2 ] == 0x00 ) ) ;
		}

		/// <param name="bAreaType">0: system group, 1: bit group, 2: word group</param>
		/// <returns>0：正常終了　0以外：エラー終了</returns>
		public UInt32 GetDefaultAddress( UInt16 usModel , Byte bAreaType , ref Byte[] bItem )
		{
			if( bAreaType > 2 )
			{
				return( 1 ) ;
			}
			bItem = new Byte[] { 0 , 0xFF , ( Byte )( ( bAreaType == 1 ) ? 0x80 : 0x00 ) , 0 , 0 , 0 , 0 } ;
			return( 0 ) ;
		}
	}
}
