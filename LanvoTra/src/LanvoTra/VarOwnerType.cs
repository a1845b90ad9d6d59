/*
 * Enumerates owner kinds that VarParser writes as a one-byte packet owner type.
 */
namespace LanvoTra
{
    public enum VarOwnerType
    {
        EOT_NONE = 0,
        VAROWNER_USER = 1,
        EOT_REPEATED_VAR_PACKETS = 2,
        EOT_CATEGORIZED_VAR_PACKETS = 3
    }
}
