/*
 * Mastercam stand-in: the native part calls that the PELLEFEN support library
 * makes (machine groups, writing a group's NCI, the plane picker). Mastercam
 * can't be had; these read the part file that the host program opened.
 *
 * Part file: one entry a line, '#' starts a comment.
 *   group NAME       a machine group; the operation lines after it are its own
 *   operation NAME   an operation
 *   selected NAME    an operation that is selected in Mastercam
 *   plane NAME       a plane
 *   picked NAME      the plane that the plane picker returns
 */
#include <stdio.h>
#include <string.h>

#define MC_MAXLINE 1024

static char mcPartPath[MC_MAXLINE];

/* reads the next entry of the part file into key and value; 0 at the end */
static int mcNextEntry(FILE *fp, char **key, char **value)
{
	static char line[MC_MAXLINE];
	char *p;

	while (fgets(line, sizeof(line), fp) != NULL)
	{
		line[strcspn(line, "\r\n")] = '\0';
		if (line[0] == '#' || (p = strchr(line, ' ')) == NULL)
			continue;
		*p = '\0';
		*key = line;
		*value = p + 1;
		return 1;
	}
	return 0;
}

static void mcCopy(char *buf, int maxlen, const char *value)
{
	strncpy(buf, value, maxlen - 1);
	buf[maxlen - 1] = '\0';
}

/* opens the part: 1 when the file can be read, else 0 */
extern "C" int mcOpenPart(const char *path)
{
	FILE *fp = fopen(path, "r");

	if (fp == NULL)
		return 0;
	fclose(fp);
	mcCopy(mcPartPath, sizeof(mcPartPath), path);
	return 1;
}

/* the value of the idx-th entry with the key wanted: 1, or 0 when there is none */
static int mcFindEntry(const char *wanted, int idx, char *buf, int maxlen)
{
	FILE *fp = fopen(mcPartPath, "r");
	char *key, *value;
	int found = 0;

	if (fp == NULL)
		return 0;
	while (!found && mcNextEntry(fp, &key, &value))
	{
		if (strcmp(key, wanted) == 0 && idx-- == 0)
		{
			mcCopy(buf, maxlen, value);
			found = 1;
		}
	}
	fclose(fp);
	return found;
}

/* the name of machine group idx: 1, or 0 when the part has no such group */
extern "C" int mcGetMachineGroup(int idx, char *buf, int maxlen)
{
	return mcFindEntry("group", idx, buf, maxlen);
}

/* writes the group's NCI to path, one line an operation, all of them or only
   the selected ones: the number of operations written, -1 on failure */
extern "C" int mcWriteGroupNCI(const char *group, int selectedOnly, const char *path)
{
	FILE *fp = fopen(mcPartPath, "r");
	FILE *nci;
	char *key, *value;
	int inGroup = 0, count = 0;

	if (fp == NULL)
		return -1;
	if ((nci = fopen(path, "w")) == NULL)
	{
		fclose(fp);
		return -1;
	}
	while (mcNextEntry(fp, &key, &value))
	{
		if (strcmp(key, "group") == 0)
			inGroup = (strcmp(value, group) == 0);
		else if (inGroup && (strcmp(key, "selected") == 0 || (!selectedOnly && strcmp(key, "operation") == 0)))
		{
			fprintf(nci, "%s\n", value);
			count++;
		}
	}
	fclose(fp);
	fclose(nci);
	return count;
}

/* the plane picker: 1 with the picked plane's name, 0 when nothing was picked */
extern "C" int mcPickPlane(char *buf, int maxlen)
{
	return mcFindEntry("picked", 0, buf, maxlen);
}
