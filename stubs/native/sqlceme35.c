/* Stand-in for sqlceme35.dll, the native engine bridge of SQL Server Compact 3.5, for the three functions IM2's
 * SystemTransaction imports (001_IM2/.../SqlCERemoteTableOperations.cs): an error object, marking a table as a
 * system table of the transaction, and releasing the error object. The SQLite-based SqlServerCe stand-in keeps no
 * per-table system flag (its system transactions leave no change tracking), so marking succeeds without more. */
#include <stdint.h>
#include <stdlib.h>

#define S_OK 0
#define E_POINTER ((int32_t)0x80004003)
#define E_OUTOFMEMORY ((int32_t)0x8007000E)

typedef struct
{
    int32_t references;
    int32_t hresult;
} error_object_t;

int32_t ME_CreateErrorInstance(void **error)
{
    if (!error)
        return E_POINTER;
    error_object_t *created = calloc(1, sizeof(error_object_t));
    if (!created)
        return E_OUTOFMEMORY;
    created->references = 1;
    *error = created;
    return S_OK;
}

int32_t ME_SetTableInfoAsSystem(void *transaction, const char *table, void *error)
{
    if (!transaction || !table || !*table)
    {
        if (error)
            ((error_object_t *)error)->hresult = E_POINTER;
        return E_POINTER;
    }
    return S_OK;
}

int32_t ME_SafeRelease(void **unknown)
{
    if (!unknown)
        return E_POINTER;
    error_object_t *object = *unknown;
    if (object && --object->references == 0)
        free(object);
    *unknown = 0;
    return S_OK;
}
