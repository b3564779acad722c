/*
 * Stand-in for the speaker: MessageBeep from User32.dll, which is not on these machines.
 * Mono loads it as libUser32.so. It writes one line naming the beep type to standard error.
 */
#include <stdio.h>

int MessageBeep(int type)
{
	const char *name;

	switch (type) {
	case -1: name = "DEFAULT"; break;
	case 0x00: name = "OK"; break;
	case 0x10: name = "ERROR"; break;
	case 0x20: name = "QUESTION"; break;
	case 0x30: name = "WARNING"; break;
	case 0x40: name = "INFORMATION"; break;
	default: name = "unknown"; break;
	}
	fprintf(stderr, "MessageBeep: %s\n", name);
	return 1;
}
