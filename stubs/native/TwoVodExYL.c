/* Stand-in for the preview ("YL") player's copy of TwoVodEx.dll that VodInterop.VodNative loads: the same decoder
   stand-in built a second time, so the preview keeps its own state apart from the main player. Decodes nothing. */
#include "TwoVodEx.c"
