namespace ixvevo.sam.directory
{
    public enum IDirectoryType
    {
        GlobalCatalog,
        Domain
    }
}
