/* Stand-in for the device's Coredll (the Windows CE kernel of the Pocket PC), built into libCoredll.so.
   Only KernelIoControl, as Form3 calls it for the device ID (IOCTL_HAL_GET_DEVICEID). The ID comes from
   the setting DEVICE_ID (hex digits) or, where that is unset, from /etc/machine-id. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

uint32_t KernelIoControl(uint32_t code, void *inbuf, uint32_t insize, uint8_t *outbuf, uint32_t outsize,
	uint32_t bytesReturned)
{
	char machine[513] = "";
	const char *id = getenv("DEVICE_ID");
	uint32_t n = 0;
	if (id == NULL)
	{
		FILE *f = fopen("/etc/machine-id", "r");
		if (f != NULL)
		{
			fscanf(f, "%512s", machine);
			fclose(f);
		}
		id = machine;
	}
	size_t length = strlen(id);
	while (20 + n < outsize && 2 * n + 1 < length && sscanf(id + 2 * n, "%2hhx", &outbuf[20 + n]) == 1)
		n++;
	/* The header: size used, preset ID offset and length (10 bytes), platform ID offset and length. */
	uint32_t header[5] = { 20 + n, 20, 10, 30, n > 10 ? n - 10 : 0 };
	memcpy(outbuf, header, sizeof header);
	return 1;
}
