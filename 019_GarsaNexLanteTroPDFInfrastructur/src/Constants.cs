namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Names shared by the modules: the module, class and method names their log calls give,
    /// the region a panel asks the shell to focus, and a few text pieces.
    /// </summary>
    public static class Constants
    {
        public const string EmptyString = "";
        public const string Begin = "Begin";
        public const string Finish = "Finish";
        public const string Infrastructure = "Infrastructure";
        public const string CheckpointConfiguration = "CheckpointConfiguration";
        public const string CommonLook_Editor = "LanteTro Editor";
        public const string RoleMappedElement = "RoleMappedElement";
        public const string Create = "Create";
        public const string CreateRoleMappedElement = "CreateRoleMappedElement";
        public const string GetStandardTypeNames = "GetStandardTypeNames";
        public const string HandleHeadersRoleMapCreation = "HandleHeadersRoleMapCreation";
        public const string IsXelementRoleMappedElement = "IsXelementRoleMappedElement";
        public const string RefreshRoleMappedToType = "RefreshRoleMappedToType";
        public const string PropertyRegion = RegionNames.PropertyRegion;

        public static class Symbols
        {
            public const string Colon = ":";
        }

        public static class FileExtensions
        {
            public const string Xml = ".xml";
        }
    }
}
