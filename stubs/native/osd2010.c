/* Stand-in for osd2010.dll, the on-video text and picture overlay: accepts every call the program makes and answers
   success (0). It draws nothing and keeps nothing. */
int InitRmOSD(void) { return 0; }
int FreeRmOSD(void) { return 0; }
int SetRegSnOSD(const void *sn) { return 0; }
int ClearBufferRmOSD(void) { return 0; }
int RefreshRmOSD(void) { return 0; }
int AddOsdTextItemsRmOSD(int x, int y, int id, const void *opt1, const void *opt2, int font, int align) { return 0; }
int LoadCornerFileRmOSD(const void *file, int position) { return 0; }
int SetCornerProperty1RmOSD(int transparency, int color, int bordercolor) { return 0; }
int SetCornerProperty2RmOSD(int showborder) { return 0; }
int SetLogoProperty2RmOSD(int showborder, int loop) { return 0; }
int SetScrollPositionOSD(int position) { return 0; }
int SetScrollTextExOSD(const void *text, int flags, int position) { return 0; }
