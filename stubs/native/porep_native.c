/* Stand-in for FDDUtils.dll as Rallato.PORep (018) calls it: FDD_SFSK is the signature check of a
   partner component's assembly before it is loaded. Signature checks are not stood in: it refuses
   every file, so the check stays in force. Built into librallato_native.so with the other stand-ins. */

int FDD_SFSK(const char *filePath)
{
    (void)filePath;
    return 0; /* 1 would mean "signed by the maker" */
}
