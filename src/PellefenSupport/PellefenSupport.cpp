/*
 * PellefenSupport.dll - the native half of the PELLEFEN Mastercam interface.
 *
 * The add-in (classVcHookDll in PELLEFEN.cs) calls these functions for its
 * texts, its settings, the lists from a setup template, the project file and
 * for running PELLEFEN. Mastercam's part is reached through its part calls
 * (mcGetMachineGroup, mcWriteGroupNCI, mcPickPlane).
 *
 * Files in the startup folder:
 *   PellefenSupport.txt  texts, one "key:text" a line
 *   PellefenSupport.ini  settings, "Key=Value" lines; a "[group name]" line
 *                        starts the settings of that machine group
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stddef.h>
#include <spawn.h>

#define VCEXPORT extern "C"
#define VC_MAXSTR 1024
#define VC_MAXNAME 256
#define VC_MAXLIST 128
#define VC_TEXTFILE "PellefenSupport.txt"
#define VC_SETTINGSFILE "PellefenSupport.ini"

extern char **environ;

/* Mastercam's part calls */
extern "C" int mcGetMachineGroup(int idx, char *buf, int maxlen);
extern "C" int mcWriteGroupNCI(const char *group, int selectedOnly, const char *path);
extern "C" int mcPickPlane(char *buf, int maxlen);

typedef struct
{
	char workDir[VC_MAXSTR];
	char filename[VC_MAXSTR];
	char projectTemplate[VC_MAXSTR];
	int retainSetups;
	int runType;          /* 0 interactive, 1 batch */
	int cutMode;          /* 0 Standard, 1 FastMill */
	int allOps;           /* 1 all operations, 0 the selected ones */
	int opsInSingleSetup;
} VCGLOBALS;

typedef struct
{
	char name[VC_MAXSTR];
	char setupTemplate[VC_MAXSTR];
	char stkStlFil[VC_MAXSTR];
	char prtStlFil[VC_MAXSTR];
	char fxtStlFil[VC_MAXSTR];
	char stkDeltaX[VC_MAXSTR];
	char stkDeltaY[VC_MAXSTR];
	char stkDeltaZ[VC_MAXSTR];
	char attachName[VC_MAXSTR];
	char tableName[VC_MAXSTR];
	char registerNum[VC_MAXSTR];
	char programZeroFrom[VC_MAXSTR];
	char programZeroTo[VC_MAXSTR];
	char modelCsys[VC_MAXSTR];
	int useRefLib;
	int useRefViw;
	int verifyNCI;        /* 1 NCI, 0 G-code */
	int numNCPrograms;
	char **ncPrograms;
} VCGROUP;

typedef struct
{
	const char *key;
	size_t offset;
	int isInt;
} VCFIELD;

typedef struct
{
	int num;
	char item[VC_MAXLIST][VC_MAXNAME];
} VCLIST;

static const VCFIELD vcGlobalFields[] =
{
	{ "WorkDir", offsetof(VCGLOBALS, workDir), 0 },
	{ "Filename", offsetof(VCGLOBALS, filename), 0 },
	{ "ProjectTemplate", offsetof(VCGLOBALS, projectTemplate), 0 },
	{ "RetainSetups", offsetof(VCGLOBALS, retainSetups), 1 },
	{ "RunType", offsetof(VCGLOBALS, runType), 1 },
	{ "CutMode", offsetof(VCGLOBALS, cutMode), 1 },
	{ "AllOps", offsetof(VCGLOBALS, allOps), 1 },
	{ "OpsInSingleSetup", offsetof(VCGLOBALS, opsInSingleSetup), 1 },
	{ NULL, 0, 0 }
};

static const VCFIELD vcGroupFields[] =
{
	{ "SetupTemplate", offsetof(VCGROUP, setupTemplate), 0 },
	{ "UseRefLib", offsetof(VCGROUP, useRefLib), 1 },
	{ "UseRefViw", offsetof(VCGROUP, useRefViw), 1 },
	{ "StkStlFil", offsetof(VCGROUP, stkStlFil), 0 },
	{ "PrtStlFil", offsetof(VCGROUP, prtStlFil), 0 },
	{ "FxtStlFil", offsetof(VCGROUP, fxtStlFil), 0 },
	{ "StkDeltaX", offsetof(VCGROUP, stkDeltaX), 0 },
	{ "StkDeltaY", offsetof(VCGROUP, stkDeltaY), 0 },
	{ "StkDeltaZ", offsetof(VCGROUP, stkDeltaZ), 0 },
	{ "AttachName", offsetof(VCGROUP, attachName), 0 },
	{ "TableName", offsetof(VCGROUP, tableName), 0 },
	{ "RegisterNum", offsetof(VCGROUP, registerNum), 0 },
	{ "ProgramZeroFrom", offsetof(VCGROUP, programZeroFrom), 0 },
	{ "ProgramZeroTo", offsetof(VCGROUP, programZeroTo), 0 },
	{ "ModelCsys", offsetof(VCGROUP, modelCsys), 0 },
	{ "VerifyNCI", offsetof(VCGROUP, verifyNCI), 1 },
	{ NULL, 0, 0 }
};

static char vcStartupPath[VC_MAXSTR];
static char **vcTexts;
static int vcNumTexts;
static VCGLOBALS vcGlobals;
static VCGROUP *vcGroups;        /* the part's groups first, then others kept in the settings */
static int vcNumGroups;
static int vcNumPartGroups;
static int vcCurGroup;
static int vcNextGroup;
static VCGROUP vcNoGroup;        /* stands in when the part has no machine groups */
static VCLIST vcComponents;
static VCLIST vcAttachComponents;
static VCLIST vcCsysList;

/* ---------------------------------------------------------------- helpers */

static void vcCopy(char *buf, int maxlen, const char *value)
{
	strncpy(buf, value, maxlen - 1);
	buf[maxlen - 1] = '\0';
}

static int vcReadLine(FILE *fp, char *line, int size)
{
	if (fgets(line, size, fp) == NULL)
		return 0;
	line[strcspn(line, "\r\n")] = '\0';
	return 1;
}

static void vcJoin(char *buf, const char *dir, const char *name, const char *ext)
{
	snprintf(buf, VC_MAXSTR, "%s%s%s%s", dir, dir[0] ? "/" : "", name, ext);
}

static void vcProjectPath(char *buf)
{
	vcJoin(buf, vcGlobals.workDir, vcGlobals.filename, ".VCProject");
}

static VCGROUP *vcCur(void)
{
	return vcNumPartGroups > 0 ? &vcGroups[vcCurGroup] : &vcNoGroup;
}

static VCGROUP *vcAddGroup(const char *name)
{
	VCGROUP *g;

	vcGroups = (VCGROUP *)realloc(vcGroups, (vcNumGroups + 1) * sizeof(VCGROUP));
	g = &vcGroups[vcNumGroups++];
	memset(g, 0, sizeof(VCGROUP));
	vcCopy(g->name, VC_MAXSTR, name);
	g->verifyNCI = 1;
	return g;
}

static VCGROUP *vcFindGroup(const char *name)
{
	int i;

	for (i = 0; i < vcNumGroups; i++)
		if (strcmp(vcGroups[i].name, name) == 0)
			return &vcGroups[i];
	return vcAddGroup(name);
}

static void vcClearNCPrograms(VCGROUP *g)
{
	int i;

	for (i = 0; i < g->numNCPrograms; i++)
		free(g->ncPrograms[i]);
	free(g->ncPrograms);
	g->ncPrograms = NULL;
	g->numNCPrograms = 0;
}

static void vcAddNCProgram(VCGROUP *g, const char *file)
{
	g->ncPrograms = (char **)realloc(g->ncPrograms, (g->numNCPrograms + 1) * sizeof(char *));
	g->ncPrograms[g->numNCPrograms++] = strdup(file);
}

static void vcText(const char *keyText, char *out)
{
	const char *colon = strchr(keyText, ':');
	size_t keylen = colon ? (size_t)(colon - keyText) : strlen(keyText);
	int i;

	for (i = 0; i < vcNumTexts; i++)
	{
		if (strncmp(vcTexts[i], keyText, keylen) == 0 && vcTexts[i][keylen] == ':')
		{
			vcCopy(out, VC_MAXSTR, vcTexts[i] + keylen + 1);
			return;
		}
	}
	vcCopy(out, VC_MAXSTR, colon ? colon + 1 : keyText);
}

/* a message from the texts, with what it is about: returns 1 */
static int vcMessage(char *msg, const char *keyText, const char *about)
{
	char text[VC_MAXSTR];

	vcText(keyText, text);
	snprintf(msg, VC_MAXSTR, "%s%s%s", text, about[0] ? " " : "", about);
	return 1;
}

static void vcLoadTexts(void)
{
	char path[VC_MAXSTR], line[VC_MAXSTR];
	FILE *fp;

	vcJoin(path, vcStartupPath, VC_TEXTFILE, "");
	if ((fp = fopen(path, "r")) == NULL)
		return;
	while (vcReadLine(fp, line, sizeof(line)))
	{
		if (strchr(line, ':') == NULL)
			continue;
		vcTexts = (char **)realloc(vcTexts, (vcNumTexts + 1) * sizeof(char *));
		vcTexts[vcNumTexts++] = strdup(line);
	}
	fclose(fp);
}

static void vcSetField(const VCFIELD *fields, void *owner, const char *key, const char *value)
{
	for (; fields->key != NULL; fields++)
	{
		if (strcmp(fields->key, key) != 0)
			continue;
		if (fields->isInt)
			*(int *)((char *)owner + fields->offset) = atoi(value);
		else
			vcCopy((char *)owner + fields->offset, VC_MAXSTR, value);
	}
}

static void vcPutFields(FILE *fp, const VCFIELD *fields, void *owner)
{
	for (; fields->key != NULL; fields++)
	{
		if (fields->isInt)
			fprintf(fp, "%s=%d\n", fields->key, *(int *)((char *)owner + fields->offset));
		else
			fprintf(fp, "%s=%s\n", fields->key, (char *)owner + fields->offset);
	}
}

static void vcLoadSettings(void)
{
	char path[VC_MAXSTR], line[VC_MAXSTR];
	char *value;
	VCGROUP *g = NULL;
	FILE *fp;

	vcJoin(path, vcStartupPath, VC_SETTINGSFILE, "");
	if ((fp = fopen(path, "r")) == NULL)
		return;
	while (vcReadLine(fp, line, sizeof(line)))
	{
		if (line[0] == '[')
		{
			line[strcspn(line, "]")] = '\0';
			g = vcFindGroup(line + 1);
		}
		else if ((value = strchr(line, '=')) != NULL)
		{
			*value++ = '\0';
			if (g == NULL)
				vcSetField(vcGlobalFields, &vcGlobals, line, value);
			else if (strcmp(line, "NCProgram") == 0)
				vcAddNCProgram(g, value);
			else
				vcSetField(vcGroupFields, g, line, value);
		}
	}
	fclose(fp);
}

static void vcAddItem(VCLIST *list, const char *name)
{
	if (list->num < VC_MAXLIST)
		vcCopy(list->item[list->num++], VC_MAXNAME, name);
}

/* the lists from the current group's setup template */
static void vcReadSetupTemplate(void)
{
	char line[VC_MAXSTR];
	char *name;
	size_t len;
	int attach;
	FILE *fp;

	vcComponents.num = vcAttachComponents.num = vcCsysList.num = 0;
	if ((fp = fopen(vcCur()->setupTemplate, "r")) == NULL)
		return;
	while (vcReadLine(fp, line, sizeof(line)))
	{
		if (strncmp(line, "component ", 10) == 0)
		{
			name = line + 10;
			len = strlen(name);
			attach = (len > 7 && strcmp(name + len - 7, " attach") == 0);
			if (attach)
				name[len - 7] = '\0';
			vcAddItem(&vcComponents, name);
			if (attach)
				vcAddItem(&vcAttachComponents, name);
		}
		else if (strncmp(line, "csys ", 5) == 0)
			vcAddItem(&vcCsysList, line + 5);
	}
	fclose(fp);
}

static int vcGetItem(VCLIST *list, int idx, char *buf, int maxlen)
{
	vcCopy(buf, maxlen, (idx >= 0 && idx < list->num) ? list->item[idx] : "");
	return idx >= 0 && idx < list->num;
}

static void vcPut(FILE *fp, const char *key, const char *value)
{
	if (value[0] != '\0')
		fprintf(fp, "%s %s\n", key, value);
}

static void vcPutSetup(FILE *fp, VCGROUP *g)
{
	char none[VC_MAXSTR];

	fprintf(fp, "setup %s\n", g->name);
	if (g->setupTemplate[0] != '\0')
		fprintf(fp, "template %s\nusetools %d\nuseviews %d\n", g->setupTemplate, g->useRefLib, g->useRefViw);
	vcPut(fp, "stock", g->stkStlFil);
	vcPut(fp, "part", g->prtStlFil);
	vcPut(fp, "fixture", g->fxtStlFil);
	vcPut(fp, "stockdeltax", g->stkDeltaX);
	vcPut(fp, "stockdeltay", g->stkDeltaY);
	vcPut(fp, "stockdeltaz", g->stkDeltaZ);
	vcPut(fp, "attach", g->attachName);
	vcPut(fp, "modelcsys", g->modelCsys);
	vcText("mcNone:None", none);
	if (strcasecmp(g->tableName, none) != 0)
	{
		vcPut(fp, "table", g->tableName);
		vcPut(fp, "register", g->registerNum);
		vcPut(fp, "programzerofrom", g->programZeroFrom);
		vcPut(fp, "programzeroto", g->programZeroTo);
	}
}

/* ------------------------------------------------------- start and finish */

VCEXPORT void vcFreeMem(void)
{
	int i;

	for (i = 0; i < vcNumTexts; i++)
		free(vcTexts[i]);
	free(vcTexts);
	vcTexts = NULL;
	vcNumTexts = 0;
	for (i = 0; i < vcNumGroups; i++)
		vcClearNCPrograms(&vcGroups[i]);
	free(vcGroups);
	vcGroups = NULL;
	vcNumGroups = vcNumPartGroups = vcCurGroup = vcNextGroup = 0;
}

VCEXPORT int vcInit(const char *startupPath, char *msg)
{
	char name[VC_MAXSTR];

	msg[0] = '\0';
	vcFreeMem();
	vcCopy(vcStartupPath, VC_MAXSTR, startupPath);
	vcLoadTexts();
	memset(&vcGlobals, 0, sizeof(vcGlobals));
	vcGlobals.allOps = 1;
	while (mcGetMachineGroup(vcNumGroups, name, sizeof(name)))
		vcAddGroup(name);
	vcNumPartGroups = vcNumGroups;
	vcLoadSettings();
	if (vcNumPartGroups == 0)
	{
		vcText("mcNoMachineGroups:The part has no machine groups.", msg);
		return -1;
	}
	return 0;
}

/* saves all settings for the next vcInit */
VCEXPORT void vcFini(void)
{
	char path[VC_MAXSTR];
	FILE *fp;
	int i, j;

	vcJoin(path, vcStartupPath, VC_SETTINGSFILE, "");
	if ((fp = fopen(path, "w")) == NULL)
		return;
	vcPutFields(fp, vcGlobalFields, &vcGlobals);
	for (i = 0; i < vcNumGroups; i++)
	{
		fprintf(fp, "[%s]\n", vcGroups[i].name);
		vcPutFields(fp, vcGroupFields, &vcGroups[i]);
		for (j = 0; j < vcGroups[i].numNCPrograms; j++)
			fprintf(fp, "NCProgram=%s\n", vcGroups[i].ncPrograms[j]);
	}
	fclose(fp);
}

VCEXPORT int vcGetNativeText(const char *inbuf, char *outbuf)
{
	vcText(inbuf, outbuf);
	return 0;
}

/* ---------------------------------------------------------------- settings */

#define VC_STRING(Name, field) \
	VCEXPORT void vcGet##Name(char *buf, int maxlen) { vcCopy(buf, maxlen, field); } \
	VCEXPORT void vcSet##Name(const char *buf) { vcCopy(field, VC_MAXSTR, buf); }
#define VC_INT(Name, field) \
	VCEXPORT int vcGet##Name(void) { return field; } \
	VCEXPORT void vcSet##Name(int ival) { field = ival; }

VC_STRING(WorkDir, vcGlobals.workDir)
VC_STRING(Filename, vcGlobals.filename)
VC_STRING(ProjectTemplate, vcGlobals.projectTemplate)
VC_INT(RetainSetups, vcGlobals.retainSetups)
VC_INT(RunType, vcGlobals.runType)
VC_INT(CutMode, vcGlobals.cutMode)
VC_INT(AllOps, vcGlobals.allOps)
VC_INT(OpsInSingleSetup, vcGlobals.opsInSingleSetup)

VC_STRING(SetupTemplate, vcCur()->setupTemplate)
VC_INT(UseRefLib, vcCur()->useRefLib)
VC_INT(UseRefViw, vcCur()->useRefViw)
VC_STRING(StkStlFil, vcCur()->stkStlFil)
VC_STRING(PrtStlFil, vcCur()->prtStlFil)
VC_STRING(FxtStlFil, vcCur()->fxtStlFil)
VC_STRING(StkDeltaX, vcCur()->stkDeltaX)
VC_STRING(StkDeltaY, vcCur()->stkDeltaY)
VC_STRING(StkDeltaZ, vcCur()->stkDeltaZ)
VC_STRING(AttachName, vcCur()->attachName)
VC_STRING(TableName, vcCur()->tableName)
VC_STRING(RegisterNum, vcCur()->registerNum)
VC_STRING(ProgramZeroFrom, vcCur()->programZeroFrom)
VC_STRING(ProgramZeroTo, vcCur()->programZeroTo)
VC_INT(VerifyNCI, vcCur()->verifyNCI)

/* --------------------------------------------------------- machine groups */

VCEXPORT int vcGetNextMachineGroup(char *buf, int maxlen, int init_flg)
{
	if (init_flg)
		vcNextGroup = 0;
	if (vcNextGroup >= vcNumPartGroups)
		return 0;
	vcCopy(buf, maxlen, vcGroups[vcNextGroup++].name);
	return 1;
}

VCEXPORT void vcSetOperationIndex(int ival)
{
	if (ival >= 0 && ival < vcNumPartGroups)
		vcCurGroup = ival;
}

VCEXPORT void vcSetNumNCPrograms(int n)
{
	VCGROUP *g = vcCur();

	vcClearNCPrograms(g);
	while (g->numNCPrograms < n)
		vcAddNCProgram(g, "");
}

VCEXPORT void vcStoreNCProgram(int i, const char *buf)
{
	VCGROUP *g = vcCur();

	if (i >= 0 && i < g->numNCPrograms)
	{
		free(g->ncPrograms[i]);
		g->ncPrograms[i] = strdup(buf);
	}
}

VCEXPORT int vcGetNumNCPrograms(void)
{
	return vcCur()->numNCPrograms;
}

VCEXPORT void vcGetNCProgram(int i, char *sb, int maxlen)
{
	VCGROUP *g = vcCur();

	vcCopy(sb, maxlen, (i >= 0 && i < g->numNCPrograms) ? g->ncPrograms[i] : "");
}

/* ------------------------------------------------ lists from the template */

VCEXPORT int vcInitComponentList(void)
{
	vcReadSetupTemplate();
	return vcComponents.num;
}

VCEXPORT void vcGetComponent(int idx, char *buf, int maxlen)
{
	vcGetItem(&vcComponents, idx, buf, maxlen);
}

VCEXPORT int vcGetNumAttachComponents(void)
{
	return vcAttachComponents.num;
}

VCEXPORT void vcGetAttachComponent(int idx, char *buf, int maxlen)
{
	vcGetItem(&vcAttachComponents, idx, buf, maxlen);
}

VCEXPORT int vcInitProgramZeroToList(void)
{
	vcReadSetupTemplate();
	return vcCsysList.num;
}

VCEXPORT int vcGetProgramZeroToItem(int idx, char *buf, int maxlen)
{
	return vcGetItem(&vcCsysList, idx, buf, maxlen);
}

/* -------------------------------------------------------------- model csys */

VCEXPORT int vcBrowseModelCsys(char *sb, int maxlen)
{
	char plane[VC_MAXSTR];

	if (!mcPickPlane(plane, sizeof(plane)))
		return 0;
	vcCopy(vcCur()->modelCsys, VC_MAXSTR, plane);
	vcCopy(sb, maxlen, plane);
	return 1;
}

VCEXPORT void vcClearModelCsys(void)
{
	vcCur()->modelCsys[0] = '\0';
}

VCEXPORT void vcGetModelCsys(char *sb, int maxlen)
{
	vcCopy(sb, maxlen, vcCur()->modelCsys);
}

/* ------------------------------------------------- project file and running */

/* writes <working dir>/<file name>.VCProject for the chosen machine groups */
VCEXPORT int vcOutputProjectFiles(int *selected, char *buf)
{
	char path[VC_MAXSTR], base[VC_MAXSTR], nci[VC_MAXSTR], line[VC_MAXSTR];
	FILE *fp, *tp = NULL;
	VCGROUP *g;
	int i, j, first = -1, inSetups = 0;

	buf[0] = '\0';
	for (i = vcNumPartGroups - 1; i >= 0; i--)
		if (selected[i])
			first = i;
	if (first < 0)
		return vcMessage(buf, "mcNoGroupChosen:Choose the machine groups to output in the Operations list.", "");
	if (vcGlobals.projectTemplate[0] != '\0' && (tp = fopen(vcGlobals.projectTemplate, "r")) == NULL)
		return vcMessage(buf, "mcCantReadTemplate:Can't read the project template", vcGlobals.projectTemplate);
	vcProjectPath(path);
	if ((fp = fopen(path, "w")) == NULL)
	{
		if (tp != NULL)
			fclose(tp);
		return vcMessage(buf, "mcCantWriteFile:Can't write the file", path);
	}
	if (tp != NULL)
	{
		while (vcReadLine(tp, line, sizeof(line)))
		{
			if (strncmp(line, "setup ", 6) == 0)
				inSetups = 1;
			if (!inSetups || vcGlobals.retainSetups)
				fprintf(fp, "%s\n", line);
		}
		fclose(tp);
	}
	fprintf(fp, "cutmode %s\n", vcGlobals.cutMode ? "FastMill" : "Standard");
	vcJoin(base, vcGlobals.workDir, vcGlobals.filename, "_");
	for (i = first; i < vcNumPartGroups; i++)
	{
		if (!selected[i])
			continue;
		g = &vcGroups[i];
		if (i == first || !vcGlobals.opsInSingleSetup)
			vcPutSetup(fp, g);
		if (g->verifyNCI)
		{
			snprintf(nci, sizeof(nci), "%s%s.nci", base, g->name);
			if (mcWriteGroupNCI(g->name, !vcGlobals.allOps, nci) < 0)
			{
				fclose(fp);
				return vcMessage(buf, "mcCantWriteFile:Can't write the file", nci);
			}
			fprintf(fp, "nci %s\n", nci);
		}
		else
		{
			for (j = 0; j < g->numNCPrograms; j++)
				fprintf(fp, "ncprogram %s\n", g->ncPrograms[j]);
		}
	}
	fclose(fp);
	return 0;
}

/* starts PELLEFEN ($PELLEFEN_HOME/pellefen) on the project, without waiting */
VCEXPORT void vcRun(void)
{
	char program[VC_MAXSTR], path[VC_MAXSTR];
	char batch[] = "-batch";
	char *argv[4];
	const char *home = getenv("PELLEFEN_HOME");
	pid_t pid;

	if (home == NULL)
		return;
	vcJoin(program, home, "pellefen", "");
	vcProjectPath(path);
	argv[0] = program;
	argv[1] = path;
	argv[2] = vcGlobals.runType ? batch : NULL;
	argv[3] = NULL;
	posix_spawn(&pid, program, NULL, NULL, argv, environ);
}
