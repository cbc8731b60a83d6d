/* Stand-in for Rallato32's RALLATO_IsDCPWValid (105's Document Center start): the native core tells whether it
   holds a Document Center password that opens the page files. That engine is not rebuilt and the stand-in
   page files are not encrypted, so a password is always there (1). */
int RALLATO_IsDCPWValid(void) { return 1; }
