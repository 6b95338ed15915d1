/* Stand-in for the three user32 calls of src/Input.cs: a cursor position kept in memory and a count of left clicks. */

typedef struct { int X; int Y; } POINT;

static POINT cursor;
static int clicks;

int SetCursorPos(int x, int y)
{
    cursor.X = x;
    cursor.Y = y;
    return 1;
}

int GetCursorPos(POINT *point)
{
    *point = cursor;
    return 1;
}

/* 0x02 is MOUSEEVENTF_LEFTDOWN: each event carrying it counts as one click. */
void mouse_event(unsigned int flags, unsigned int dx, unsigned int dy, unsigned int buttons, unsigned int extra)
{
    if (flags & 0x02) clicks++;
}

/* Stand-in only: the number of left clicks so far. */
int StandIn_ClickCount(void)
{
    return clicks;
}
