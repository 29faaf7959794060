/*
 * Stand-in for two Windows calls of FileSystemUIComponent.GetFileIcon: shell32.dll's SHGetFileInfo
 * and user32.dll's DestroyIcon, which Mono on Linux cannot load. DMGViewer.exe.config maps both DLLs
 * here. SHGetFileInfo hands back a blank 16x16 libgdiplus bitmap as the icon handle (Mono's
 * Icon.FromHandle accepts it); DestroyIcon frees it.
 */
#include <stdint.h>
#include <string.h>

extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0, void **bitmap);
extern int GdipDisposeImage(void *image);

#define PIXEL_FORMAT_32BPP_ARGB 0x0026200A

void *SHGetFileInfo(const void *path, uint32_t attributes, void **info, uint32_t info_size, uint32_t flags)
{
    void *bitmap = 0;
    memset(info, 0, info_size);
    if (GdipCreateBitmapFromScan0(16, 16, 0, PIXEL_FORMAT_32BPP_ARGB, 0, &bitmap) != 0)
        return 0;
    info[0] = bitmap;
    return (void *)1;
}

int DestroyIcon(void *icon)
{
    return GdipDisposeImage(icon) == 0;
}
