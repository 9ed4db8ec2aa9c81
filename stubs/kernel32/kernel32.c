/* Stand-in for the kernel32 private-profile functions (GetPrivateProfileString,
   WritePrivateProfileString) that FendeNor's IniFile calls; built as libkernel32.so. */
