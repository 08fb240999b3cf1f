/* Stand-in for Windows' user32.dll, which Mono lacks: only MessageBeep, the one call that
   Form1 makes. It makes no sound; it writes a line to stderr and reports success. */
#include <stdio.h>

int MessageBeep(unsigned int type)
{
	fprintf(stderr, "MessageBeep(%u)\n", type);
	return 1;
}
