/*
 * The value kinds an EFProperty entry holds; Utility_Serialize writes them as ints.
 */
public enum EF_SYS_TYPES
{
    EF_TYPE_NONE,
    EF_TYPE_NON_NULL,
    EF_TYPE_INT,
    EF_TYPE_LONG,
    EF_TYPE_FLOAT,
    EF_TYPE_DOUBLE,
    EF_TYPE_STRING,
    EF_TYPE_COMPLEX,
    EF_TYPE_LIST_GENERIC,
    EF_TYPE_LIST_INT,
    EF_TYPE_LIST_FLOAT,
    EF_TYPE_MAP_GENERIC,
    EF_TYPE_HASH_MAP_GENERIC,
    EF_TYPE_HASH_MAP_INT,
    EF_TYPE_HASH_MAP_FLOAT,
    EF_TYPE_HASH_MAP_STRING,
}
