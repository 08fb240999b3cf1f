/* Stand-in for Windows' winmm.dll, which Mono lacks: only PlaySound with a WAV image in memory
   (SND_MEMORY), the form that Form1 calls. It plays nothing; it writes a line to stderr with the
   sound's length in bytes, read from the RIFF header, and reports success. */
#include <stdio.h>
#include <string.h>

int PlaySound(const unsigned char *sound, int module, int flags)
{
	unsigned long length = 0;
	if (sound != NULL && memcmp(sound, "RIFF", 4) == 0)
		length = (sound[4] | sound[5] << 8 | sound[6] << 16 | (unsigned long)sound[7] << 24) + 8;
	fprintf(stderr, "PlaySound(%lu bytes, flags %d)\n", length, flags);
	return 1;
}
