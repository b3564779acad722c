/*
 * Stand-in for the reader driver library iiddrv30_pro.dll, which is not on these machines.
 * Mono loads it as libiiddrv30_pro.so. It holds only the functions that RFIDClass calls, and
 * does their work on a stand-in reader and tag field read from the text file that the
 * environment variable READER_FIELD names (format: stubs/field.txt). What is written to a
 * tag's memory stays there while the process runs.
 */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_TAGS	31
#define MAX_MEMORY	256

#define OK		0
#define ERR_PORT	1	/* no port, or not the open one */
#define ERR_NO_READER	2	/* no reader answers on the open port */
#define ERR_NO_TAG	3	/* no tag answers */
#define ERR_RANGE	4	/* range past the tag's memory */

struct tag {
	int system;		/* DriverRFIDSystems group */
	unsigned char uid[8];
	int type;
	int size;
	int has_temperature;
	double temperature;
	unsigned char memory[MAX_MEMORY];
};

static const struct { const char *name; int group; int khz125; } systems[] = {
	{ "ISO15693", 0x0001, 0 }, { "IIDL", 0x0002, 1 }, { "IIDD", 0x0004, 1 },
	{ "IIDG", 0x0008, 1 }, { "64BITRO", 0x0010, 1 }, { "ICODEUID", 0x0020, 0 },
	{ "LEGICUID", 0x0040, 0 }, { "ICODE1", 0x0080, 0 }, { "MIFAREUL", 0x0100, 0 },
};

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* the field */
static char field_path[1024];
static char reader_port[32];
static int reader_id;
static struct tag tags[MAX_TAGS];
static int tag_count;
static unsigned char telid2io_in, iidl_in;

/* the driver's settings and state */
static int port_type, system_mask = 0x01ff, timeout = 50, interface_type = 1356, set_handle;
static char port_name[32];
static char open_port[32];
static int open_handle = -1;
static struct tag *current;
static unsigned char telid2io_out, iidl_out;

static int is_125khz(int group)
{
	size_t i;
	for (i = 0; i < sizeof systems / sizeof systems[0]; i++)
		if (systems[i].group == group)
			return systems[i].khz125;
	return 0;
}

static int group_of(const char *name)
{
	size_t i;
	for (i = 0; i < sizeof systems / sizeof systems[0]; i++)
		if (strcmp(systems[i].name, name) == 0)
			return systems[i].group;
	return 0;
}

/* Reads the field file again when READER_FIELD names another file than the one loaded. */
static void load_field(void)
{
	const char *path = getenv("READER_FIELD");
	char line[256], word[32], uid[32];
	FILE *f;

	if (path == NULL || strcmp(path, field_path) == 0)
		return;
	snprintf(field_path, sizeof field_path, "%s", path);
	reader_port[0] = 0;
	tag_count = 0;
	telid2io_in = iidl_in = telid2io_out = iidl_out = 0;
	current = NULL;
	f = fopen(path, "r");
	if (f == NULL)
		return;
	while (fgets(line, sizeof line, f) != NULL) {
		struct tag *t = &tags[tag_count];
		unsigned int in1, in2;
		int i, n;

		if (sscanf(line, "reader %31s %d", reader_port, &reader_id) == 2)
			continue;
		if (sscanf(line, "inputs %i %i", &in1, &in2) == 2) {
			telid2io_in = (unsigned char)in1;
			iidl_in = (unsigned char)in2;
			continue;
		}
		if (tag_count == MAX_TAGS)
			continue;
		memset(t, 0, sizeof *t);
		n = sscanf(line, "tag %31s %16s %d %d %lf", word, uid, &t->type, &t->size, &t->temperature);
		if (n < 4 || strlen(uid) != 16 || (t->system = group_of(word)) == 0
		    || t->size < 0 || t->size > MAX_MEMORY)
			continue;
		for (i = 0; i < 8; i++) {
			unsigned int b;
			sscanf(uid + 2 * i, "%2x", &b);
			t->uid[i] = (unsigned char)b;
		}
		t->has_temperature = (n == 5);
		tag_count++;
	}
	fclose(f);
}

static int reader_answers(void)
{
	return open_handle != -1 && strcmp(open_port, reader_port) == 0;
}

static int tag_answers(const struct tag *t)
{
	return (t->system & system_mask) != 0
	    && (is_125khz(t->system) ? 125 : 1356) == interface_type;
}

static int valid_port_name(const char *name)
{
	size_t n = strlen(name);

	if (strcmp(name, "USB:") == 0)
		return 1;
	return n > 4 && strncmp(name, "COM", 3) == 0 && name[n - 1] == ':'
	    && strspn(name + 3, "0123456789") == n - 4;
}

/* ------- port */

unsigned char c_set_port_type(unsigned char type, const char *name)
{
	pthread_mutex_lock(&lock);
	port_type = type;
	snprintf(port_name, sizeof port_name, "%s", name ? name : "");
	pthread_mutex_unlock(&lock);
	return type;
}

unsigned char c_initialize(void)
{
	unsigned char r = ERR_PORT;

	pthread_mutex_lock(&lock);
	load_field();
	open_handle = -1;
	if (valid_port_name(port_name)) {
		snprintf(open_port, sizeof open_port, "%s", port_name);
		open_handle = 100 + (int)strlen(port_name);
		r = OK;
	}
	pthread_mutex_unlock(&lock);
	return r;
}

unsigned char c_terminate(void)
{
	pthread_mutex_lock(&lock);
	open_handle = -1;
	open_port[0] = 0;
	pthread_mutex_unlock(&lock);
	return OK;
}

int c_get_handle(void)
{
	return open_handle;
}

int c_get_port_state(int handle)
{
	return (open_handle != -1 && handle == open_handle) ? 0 : -1;
}

unsigned char c_read_reader_id(int *id, unsigned char *data)
{
	unsigned char r = ERR_NO_READER;

	(void)data;
	pthread_mutex_lock(&lock);
	if (reader_answers()) {
		*id = reader_id;
		r = OK;
	}
	pthread_mutex_unlock(&lock);
	return r;
}

unsigned char c_get_driver_version(int *ver_main, int *ver_sub)
{
	*ver_main = 1;
	*ver_sub = 0;
	return OK;
}

/* ------- settings kept for the calls below */

unsigned char c_set_handle(int handle)
{
	set_handle = handle;
	return OK;
}

unsigned char c_set_system_mask(int mask)
{
	system_mask = mask;
	return OK;
}

int c_get_system_mask(void)
{
	return system_mask;
}

unsigned char c_set_timeout(int value)
{
	timeout = value;
	return OK;
}

int c_get_timeout(void)
{
	return timeout;
}

unsigned char c_set_interface_type(int frequency)
{
	interface_type = frequency;
	return OK;
}

/* ------- identification */

unsigned char c_identify(unsigned char *data)
{
	unsigned char r = ERR_NO_TAG;
	int i;

	pthread_mutex_lock(&lock);
	for (i = 0; reader_answers() && i < tag_count; i++) {
		if (tag_answers(&tags[i])) {
			current = &tags[i];
			data[0] = 8;
			memcpy(data + 1, current->uid, 8);
			r = OK;
			break;
		}
	}
	pthread_mutex_unlock(&lock);
	return r;
}

unsigned char c_identify_all(unsigned char *data, unsigned char hold, const unsigned char *compare)
{
	int i, count = 0;

	pthread_mutex_lock(&lock);
	for (i = 0; reader_answers() && i < tag_count; i++) {
		if (!tag_answers(&tags[i]) || (hold && memcmp(tags[i].uid, compare, 8) != 0))
			continue;
		if (count == 0)
			current = &tags[i];
		memcpy(data + 1 + 8 * count++, tags[i].uid, 8);
	}
	data[0] = (unsigned char)count;
	pthread_mutex_unlock(&lock);
	return count ? OK : ERR_NO_TAG;
}

int c_get_transponder_parameters(int *type, int *max_length, int *tag_systems, int *xtra,
				 unsigned char *id)
{
	int r = ERR_NO_TAG;

	pthread_mutex_lock(&lock);
	if (current != NULL) {
		*type = current->type;
		*max_length = current->size;
		*tag_systems = current->system;
		*xtra = 0;
		id[0] = 8;
		memcpy(id + 1, current->uid, 8);
		r = OK;
	}
	pthread_mutex_unlock(&lock);
	return r;
}

/* ------- memory of the tag last identified */

static unsigned char check_area(int from, int length)
{
	if (!reader_answers())
		return ERR_NO_READER;
	if (current == NULL || !tag_answers(current))
		return ERR_NO_TAG;
	if (from < 0 || length < 0 || length > 255 || from + length > current->size)
		return ERR_RANGE;
	return OK;
}

unsigned char c_readbytes(const unsigned char *id, int from, int length, unsigned char *data)
{
	unsigned char r;

	(void)id;
	pthread_mutex_lock(&lock);
	r = check_area(from, length);
	if (r == OK) {
		data[0] = (unsigned char)length;
		memcpy(data + 1, current->memory + from, length);
	}
	pthread_mutex_unlock(&lock);
	return r;
}

unsigned char c_writebytes(const unsigned char *id, int from, int length, const unsigned char *data,
			   int locked)
{
	unsigned char r;

	(void)id;
	(void)locked;
	pthread_mutex_lock(&lock);
	r = check_area(from, length);
	if (r == OK)
		memcpy(current->memory + from, data, length);
	pthread_mutex_unlock(&lock);
	return r;
}

/* ------- temperature tag */

unsigned char c_get_temperature(double *temperature, unsigned char *data)
{
	unsigned char r;
	int i;

	(void)data;
	pthread_mutex_lock(&lock);
	r = reader_answers() ? ERR_NO_TAG : ERR_NO_READER;
	for (i = 0; r == ERR_NO_TAG && i < tag_count; i++) {
		if (tags[i].has_temperature && tag_answers(&tags[i])) {
			*temperature = tags[i].temperature;
			r = OK;
		}
	}
	pthread_mutex_unlock(&lock);
	return r;
}

/* ------- I/O lines: inputs from the field, outputs kept and read back */

static int read_in(int port, unsigned char *param, const unsigned char *in, const unsigned char *out)
{
	int r = ERR_PORT;

	pthread_mutex_lock(&lock);
	if (open_handle != -1 && port == open_handle) {
		*param = *in | *out;
		r = OK;
	}
	pthread_mutex_unlock(&lock);
	return r;
}

static int set_out(int port, unsigned char param, unsigned char *out)
{
	int r = ERR_PORT;

	pthread_mutex_lock(&lock);
	if (open_handle != -1 && port == open_handle) {
		*out = param;
		r = OK;
	}
	pthread_mutex_unlock(&lock);
	return r;
}

int telid2io_c_read_in(int port, unsigned char *param)
{
	return read_in(port, param, &telid2io_in, &telid2io_out);
}

int telid2io_c_set_out(int port, unsigned char param)
{
	return set_out(port, param, &telid2io_out);
}

int iidl_c_read_in2(int port, unsigned char *param)
{
	return read_in(port, param, &iidl_in, &iidl_out);
}

int iidl_c_set_out2(int port, unsigned char param)
{
	return set_out(port, param, &iidl_out);
}
