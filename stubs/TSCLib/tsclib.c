/* Stand-in for the TSC label printer's driver library TSCLib.dll (a device, not rebuilt).
   Built as libTSCLib.so where the real DLL can't be had: each call is written as one
   TSPL-like command line to the file named by the port given to openport(). */
#include <stdio.h>

static FILE *port;

static int put(const char *fmt, const char *a, const char *b, const char *c)
{
    if (!port) return -1;
    fprintf(port, fmt, a, b, c);
    fputc('\n', port);
    return 0;
}

int openport(const char *name) { port = fopen(name, "a"); return port ? 0 : -1; }
int closeport(void) { if (!port) return -1; fclose(port); port = 0; return 0; }
int clearbuffer(void) { return put("CLS", 0, 0, 0); }
int sendcommand(const char *cmd) { return put("%s", cmd, 0, 0); }
int printlabel(const char *sets, const char *copies) { return put("PRINT %s,%s", sets, copies, 0); }

int setup(const char *w, const char *h, const char *speed, const char *density,
          const char *sensor, const char *vertical, const char *offset)
{
    if (!port) return -1;
    fprintf(port, "SIZE %s mm,%s mm\nSPEED %s\nDENSITY %s\n%s %s mm,%s mm\n", w, h, speed, density,
            sensor[0] == '1' ? "BLINE" : "GAP", vertical, offset);
    return 0;
}

int barcode(const char *x, const char *y, const char *type, const char *h, const char *readable,
            const char *rotation, const char *narrow, const char *wide, const char *code)
{
    if (!port) return -1;
    fprintf(port, "BARCODE %s,%s,\"%s\",%s,%s,%s,%s,%s,\"%s\"\n", x, y, type, h, readable, rotation, narrow, wide, code);
    return 0;
}

int windowsfont(int x, int y, int height, int rotation, int style, int underline,
                const char *face, const char *content)
{
    if (!port) return -1;
    fprintf(port, "WINDOWSFONT %d,%d,%d,%d,%d,%d,\"%s\",\"%s\"\n", x, y, height, rotation, style, underline, face, content);
    return 0;
}
