/*
 * Declares the asynchronous data operations that the UI pages and evaluation services use, so they
 * get the implementation through dependency injection; the UI tests register a RestService
 * instance under this interface. The members cover lookups of list entries by CAS or EC number,
 * reads and writes of mixtures, components, substances, suppliers and use cases, and import,
 * export and deletion of a user's whole data.
 */
using ChemSelectLib.Interchange;
using ChemSelectLib.ViewModel;

namespace ChemSelectUI.Data
{
    /// <summary>
    /// Data access of the UI; implemented by RestService over the API.
    /// </summary>
    public interface IDataService
    {
        Task<List<PicklistViewModel>> getPicklist(string id);
        Task<CandidateListViewModel> CandidateListByCasNo(string CasNo);
        Task<PopListViewModel> PopListByCasNo(string CasNo);
        Task<MontrealListViewModel> MontrealListByCasNo(string CasNo);
        /// <summary>
        /// The only list lookup that takes both a CAS and an EC number.
        /// </summary>
        Task<SinListViewModel> SinListByCasNo(string CasNo, string EcNo);
        /// <summary>
        /// Unlike the other CAS lookups, this returns a list, so one CAS number can yield several
        /// entries.
        /// </summary>
        Task<List<EdListViewModel>> EdListByCasNo(string CasNo);
        Task<ClpListViewModel> ClpListByCasNo(string CasNo);
        Task<ClpListViewModel> ClpListByEcNo(string EcNo);
        Task<KmrListViewModel> KmrListByCasNo(string CasNo);
        Task<StrukturverwandtViewModel> StrukturverwandtListByCasNo(string CasNo);
        Task<TedxColbornViewModel> TedxColbornListByCasNo(string CasNo);
        Task<TreibhauspotenzialListViewModel> TreibhauspotenzialListByCasNo(string CasNo);
        Task<List<MixtureViewModel>> mixtureIndex();
        Task<List<MixtureViewModel>> mixtureIndexById(string userId);
        Task<MixtureViewModel> mixtureById(string id);
        Task mixtureSetSelected(Guid id, bool isSelected);
        Task mixtureUpdate(MixtureViewModel mixture);
        Task mixtureDelete(MixtureViewModel mixture);
        Task componentAdd(MixtureSubstanceViewModel mixture);
        Task componentUpdate(MixtureSubstanceViewModel mixture);
        Task componentDelete(MixtureSubstanceViewModel mix);
        Task<List<SubstanceViewModel>> substanceIndexByMixture(string mixtureId);
        /// <summary>
        /// The paged lookups return a tuple of the page's items and the total count of matches.
        /// </summary>
        Task<(List<SubstanceViewModel> items, int totalcount)> substanceIndexBySupplierPaging(string supplierId, int startIndex, int count);
        Task<List<SubstanceViewModel>> substanceIndex();
        Task<List<SubstanceViewModel>> substanceIndexByUser(string userId);
        Task<(List<SubstanceViewModel> items, int totalcount)> substanceIndexByUserPaging(int startIndex, int count, string? searchString);
        Task<int> substanceIndexByUserPagingCount(string? searchstring);
        Task substanceCreate(SubstanceViewModel substance);
        Task substanceUpdate(SubstanceViewModel substance);
        /// <summary>
        /// Ids are passed as strings here, while mixtureSetSelected and the user-wide operations
        /// take Guid values.
        /// </summary>
        Task<SubstanceViewModel> substanceRead(string id);
        Task substanceDelete(SubstanceViewModel substance);
        Task<List<SupplierViewModel>> supplierIndex();
        Task<List<SupplierViewModel>> supplierIndexById(string userId);
        Task<SupplierViewModel> supplierRead(string id);
        Task supplierCreate(SupplierViewModel supplier);
        Task supplierUpdate(SupplierViewModel supplier);
        Task supplierDelete(SupplierViewModel supplier);
        Task<List<UseCaseViewModel>> usecaseIndex();
        Task<List<UseCaseViewModel>> usecaseIndexById(string userId);
        Task<UseCaseViewModel> usecaseById(string id);
        Task usecaseUpdate(UseCaseViewModel usecase);
        Task usecaseDelete(UseCaseViewModel usecase);
        Task<List<HPhraseViewModel>> hPhraseIndex();
        /// <summary>
        /// The UI tests call this in their cleanup with the user of each test.
        /// </summary>
        Task<bool> DeleteAll(Guid UserId);
        Task<bool> ImportJsonData(string jsonData, Guid userId);
        /// <summary>
        /// The export is returned as a stream, with currentVersion passed together with the user
        /// id.
        /// </summary>
        Task<Stream> ExportData(Guid userId, string currentVersion);
        Task<bool> ImportCsvData(List<IcSubstanceCSV> importedList, Guid userId);
        /// <summary>
        /// The file arrives as raw bytes.
        /// </summary>
        Task<byte[]> GetInterchangeExcelFile();
        Task<List<Guid>> userIndex();
    }
}
