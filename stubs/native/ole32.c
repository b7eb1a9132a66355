/* Stand-in for ole32.dll's CoCreateInstance and the Windows CE imaging factory (CLSID 327ABDA8-072B-11D3-9D7B-0000F81EF32E),
 * the OS renderer that photo previews use (004_Device/.../Domain/Interfaces/Photo.cs, ImageCaptureForm). Mono creates COM
 * objects through this function (mscorlib's System.__ComObject); it finds the library on LD_LIBRARY_PATH, not through
 * the program's dllmap. The factory's create methods hand back an image; an image draws nothing (the preview stays
 * blank). Slots follow the interfaces as the code declares them (003_EvviniaControls/.../ImagingInterop.cs). */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define S_OK 0
#define E_NOTIMPL ((int32_t)0x80004001)
#define E_NOINTERFACE ((int32_t)0x80004002)
#define E_POINTER ((int32_t)0x80004003)
#define E_OUTOFMEMORY ((int32_t)0x8007000E)
#define REGDB_E_CLASSNOTREG ((int32_t)0x80040154)

typedef struct
{
    uint32_t data1;
    uint16_t data2, data3;
    uint8_t data4[8];
} guid_t;

static const guid_t IID_IUnknown = { 0x00000000, 0x0000, 0x0000, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const guid_t CLSID_ImagingFactory = { 0x327ABDA8, 0x072B, 0x11D3, { 0x9D, 0x7B, 0x00, 0x00, 0xF8, 0x1E, 0xF3, 0x2E } };
static const guid_t IID_IImagingFactory = { 0x327ABDA7, 0x072B, 0x11D3, { 0x9D, 0x7B, 0x00, 0x00, 0xF8, 0x1E, 0xF3, 0x2E } };
static const guid_t IID_IImage = { 0x327ABDA9, 0x072B, 0x11D3, { 0x9D, 0x7B, 0x00, 0x00, 0xF8, 0x1E, 0xF3, 0x2E } };

/* A COM object: its first member is its vtable (IUnknown's three slots, then the interface's). */
typedef struct
{
    void *const *vtable;
    const guid_t *iid;
    int32_t references;
} object_t;

static int32_t QueryInterface(object_t *self, const guid_t *iid, void **out)
{
    if (!out)
        return E_POINTER;
    if (memcmp(iid, &IID_IUnknown, sizeof(guid_t)) && memcmp(iid, self->iid, sizeof(guid_t)))
    {
        *out = NULL;
        return E_NOINTERFACE;
    }
    self->references++;
    *out = self;
    return S_OK;
}

static uint32_t AddRef(object_t *self)
{
    return ++self->references;
}

static uint32_t Release(object_t *self)
{
    int32_t left = --self->references;
    if (left == 0)
        free(self);
    return left;
}

static int32_t NotImplemented(void)
{
    return E_NOTIMPL;
}

/* IImage.Draw(hdc, dstRect, srcRect): paints nothing. */
static int32_t Draw(object_t *self, void *hdc, void *dstRect, void *srcRect)
{
    return S_OK;
}

static void *const image_vtable[] = { QueryInterface, AddRef, Release,
    NotImplemented /* GetPhysicalDimension */, NotImplemented /* GetImageInfo */, NotImplemented /* SetImageFlags */, Draw };

static int32_t Create(void *const *vtable, const guid_t *iid, void **out)
{
    if (!out)
        return E_POINTER;
    object_t *created = calloc(1, sizeof(object_t));
    if (!created)
        return E_OUTOFMEMORY;
    created->vtable = vtable;
    created->iid = iid;
    created->references = 1;
    *out = created;
    return S_OK;
}

/* IImagingFactory.CreateImageFromStream(stream, image), CreateImageFromFile(filename, image),
 * CreateImageFromBuffer(buffer, size, disposalFlag, image): each hands back a new image. */
static int32_t CreateImageFromStream(object_t *self, void *stream, void **image)
{
    return Create(image_vtable, &IID_IImage, image);
}

static int32_t CreateImageFromFile(object_t *self, const void *filename, void **image)
{
    return Create(image_vtable, &IID_IImage, image);
}

static int32_t CreateImageFromBuffer(object_t *self, const void *buffer, uint32_t size, int32_t disposalFlag, void **image)
{
    return Create(image_vtable, &IID_IImage, image);
}

static void *const factory_vtable[] = { QueryInterface, AddRef, Release,
    CreateImageFromStream, CreateImageFromFile, CreateImageFromBuffer };

int32_t CoCreateInstance(const guid_t *clsid, void *outer, uint32_t context, const guid_t *iid, void **out)
{
    if (!out)
        return E_POINTER;
    *out = NULL;
    if (memcmp(clsid, &CLSID_ImagingFactory, sizeof(guid_t)))
        return REGDB_E_CLASSNOTREG;
    object_t *factory;
    int32_t result = Create(factory_vtable, &IID_IImagingFactory, (void **)&factory);
    if (result != S_OK)
        return result;
    result = QueryInterface(factory, iid, out);
    Release(factory);
    return result;
}
