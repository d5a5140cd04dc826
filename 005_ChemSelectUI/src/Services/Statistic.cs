namespace ChemSelectUI.Services
{
    /// <summary>
    /// Counts of the records a user owns.
    /// </summary>
    public struct Statistic
    {
        public int NoOfSubstances;
        public int NoOfMixtures;
        public int NoOfSuppliers;
        public int NoOfUsecases;
    }
}
