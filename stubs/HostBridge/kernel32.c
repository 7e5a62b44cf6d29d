/* Stand-in for the one Windows process call the loaders import from kernel32: setting the
 * unhandled-exception filter. Nothing calls the filter here, and there was no filter before,
 * so it answers NULL. */
__attribute__((visibility("default"))) void *SetUnhandledExceptionFilter(void *filter)
{
    (void)filter;
    return 0;
}
