namespace ChemSelectAPI.Controllers
{
    /// <summary>
    /// The CAS lookups of the base-data lists: a list field may hold several numbers separated by
    /// ';', ' ', ',' or '/', and a number is found only when it equals one of them whole.
    /// </summary>
    public static class CasNumbers
    {
        public static bool Lists(string field, string casNo) =>
            field.Split(new[] { ';', ' ', ',', '/' }, StringSplitOptions.RemoveEmptyEntries).Contains(casNo);
    }
}
