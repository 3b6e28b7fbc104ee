/* Stand-in for user32.dll's MessageBeep under Mono: rings the terminal bell on stderr instead of the speaker. */
#include <stdio.h>

int MessageBeep( unsigned int uType )
{
	fputc( '\a' , stderr ) ;
	fflush( stderr ) ;
	return 1 ;
}
