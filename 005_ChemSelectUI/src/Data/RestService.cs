/*
 * Implements IDataService as a thin HTTP client over a REST API that returns JSON. Each method
 * builds a URI relative to one base address, sends a single request through the instance's shared
 * HttpClient, checks the status and deserializes the body into view-model types. Calls scoped to
 * the signed-in user read the user id from AccountService at call time, so results follow whoever
 * the account service reports at that moment. Most methods throw on a non-success status; a few
 * return null, false or an empty list instead, as noted on each. Create and update use the same
 * PUT, keyed by the object's Id.
 */
using ChemSelectLib;
using ChemSelectLib.Interchange;
using ChemSelectLib.ViewModel;
using ChemSelectUI.Services;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using MimeKit;
using System.Net.Http.Headers;
using System.Net.Http.Json;

namespace ChemSelectUI.Data
{
    /// <summary>
    /// Keeps no cache between calls. Every method issues a fresh request, so repeated calls always
    /// go back to the server.
    /// </summary>
    public class RestService : IDataService
    {
        /// <summary>
        /// Created once in the constructor and used by every method on this instance, so all
        /// requests share its settings and connection pool.
        /// </summary>
        HttpClient client;
        /// <summary>
        /// Base for every request URI. It ends in a slash, so new Uri(hostUri, "Supplier/7")
        /// appends to its path; without the slash the relative part would replace the last segment
        /// instead.
        /// </summary>
        Uri hostUri;

        /// <summary>
        /// Read in every user-scoped method rather than copied into a field, so a change of
        /// signed-in user takes effect on the next call.
        /// </summary>
        private readonly AccountService _accountService;

        public RestService(AccountService accountService)
        {
            _accountService = accountService;
            client = new HttpClient();
            // Caps the bytes a buffered response body may hold. GetAsync here uses the default
            // completion option, which reads the whole body before returning, so the cap also
            // applies to ExportData's stream and the Excel download; larger bodies fail during the
            // request.
            client.MaxResponseContentBufferSize = 1073800000;
            // Every endpoint path in this class resolves against this value, so changing it moves
            // all calls at once.
            hostUri = new Uri("http://localhost:6500/api/v1/");
        }

        #region PICKLIST

        /// <summary>
        /// Returns the picklist entries for the given key. A non-success status throws
        /// HttpRequestException from EnsureSuccessStatusCode, and a JSON null body comes back as
        /// null.
        /// </summary>
        public async Task<List<PicklistViewModel>> getPicklist(string id)
        {
            // id is concatenated unescaped. A value containing '/' adds path segments, and one
            // containing '?' starts a query string.
            Uri uri = new Uri(hostUri, "Picklist/" + id);
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            List<PicklistViewModel> picklist = await response.Content.ReadFromJsonAsync<List<PicklistViewModel>>();
            return picklist;
        }
        #endregion

        #region CANDIDATELIST

        /// <summary>
        /// Any failure, whether network, HTTP status or JSON, is caught and rethrown as a plain
        /// Exception carrying only the original message. Callers therefore see type Exception
        /// rather than HttpRequestException, and no inner exception is attached.
        /// </summary>
        public async Task<List<CandidateListViewModel>> candidateListIndex()
        {
            try
            {
                Uri uri = new Uri(hostUri, "CandidateList");
                HttpResponseMessage response = await client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                List<CandidateListViewModel> list = await response.Content.ReadFromJsonAsync<List<CandidateListViewModel>>();
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Fetches one candidate-list record for a CAS number. The same catch-and-rethrow pattern
        /// as the index applies.
        /// </summary>
        public async Task<CandidateListViewModel> CandidateListByCasNo(string CasNo)
        {
            try
            {
                Uri uri = new Uri(hostUri, "CandidateList/" + CasNo);
                HttpResponseMessage response = await client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                CandidateListViewModel list = await response.Content.ReadFromJsonAsync<CandidateListViewModel>();
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region POPLIST

        /// <summary>
        /// Single-record lookup by CAS number against the PopList route. Errors are rethrown as
        /// plain Exception.
        /// </summary>
        public async Task<PopListViewModel> PopListByCasNo(string CasNo)
        {
            try
            {
                Uri uri = new Uri(hostUri, "PopList/" + CasNo);
                HttpResponseMessage response = await client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                PopListViewModel list = await response.Content.ReadFromJsonAsync<PopListViewModel>();
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region MONTREALLIST

        /// <summary>
        /// Single-record lookup by CAS number against the MontrealList route. Errors are rethrown
        /// as plain Exception.
        /// </summary>
        public async Task<MontrealListViewModel> MontrealListByCasNo(string CasNo)
        {
            try
            {
                Uri uri = new Uri(hostUri, "MontrealList/" + CasNo);
                HttpResponseMessage response = await client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                MontrealListViewModel list = await response.Content.ReadFromJsonAsync<MontrealListViewModel>();
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region SINLIST

        /// <summary>
        /// Returns the full SIN list. Errors are rethrown as plain Exception.
        /// </summary>
        public async Task<List<SinListViewModel>> SinListIndex()
        {
            try
            {
                Uri uri = new Uri(hostUri, "SinList");
                HttpResponseMessage response = await client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                List<SinListViewModel> list = await response.Content.ReadFromJsonAsync<List<SinListViewModel>>();
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Looks up by CAS and EC number together. Each value shorter than four characters is
        /// swapped for the fixed "aaaa" so the route always has both segments filled. For example,
        /// CasNo "12" with EcNo "12345" requests SinList/aaaa/12345.
        /// </summary>
        public async Task<SinListViewModel> SinListByCasNo(string CasNo, string EcNo)
        {
            try
            {
                // The null-conditional with ?? 0 treats a null CasNo as length 0, so null also
                // gets the replacement instead of throwing.
                if ((CasNo?.Length ?? 0) < 4)
                {
                    CasNo = "aaaa";
                }
                if (EcNo.Length < 4)
                {
                    EcNo = "aaaa";
                }
                // After the checks above, neither segment can be empty. This keeps the two-segment
                // route from collapsing into a shorter path.
                Uri uri = new Uri(hostUri, "SinList/" + CasNo + "/" + EcNo);
                HttpResponseMessage response = await client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                SinListViewModel list = await response.Content.ReadFromJsonAsync<SinListViewModel>();
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region EDLIST

        /// <summary>
        /// Returns the full ED list. Errors are rethrown as plain Exception.
        /// </summary>
        public async Task<List<EdListViewModel>> EdListIndex()
        {
            try
            {
                Uri uri = new Uri(hostUri, "EdList");
                HttpResponseMessage response = await client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                List<EdListViewModel> list = await response.Content.ReadFromJsonAsync<List<EdListViewModel>>();
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns a list rather than one record, so a CAS number can match several entries. An
        /// empty list and a failure are distinct: the failure throws.
        /// </summary>
        public async Task<List<EdListViewModel>> EdListByCasNo(string CasNo)
        {
            try
            {
                Uri uri = new Uri(hostUri, "EdList/" + CasNo);
                HttpResponseMessage response = await client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                List<EdListViewModel> list = await response.Content.ReadFromJsonAsync<List<EdListViewModel>>();
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region CLPLIST

        /// <summary>
        /// Has no try/catch, unlike most lookups above. A non-success status therefore surfaces as
        /// HttpRequestException itself.
        /// </summary>
        public async Task<ClpListViewModel> ClpListByCasNo(string CasNo)
        {
            Uri uri = new Uri(hostUri, "ClpList/" + CasNo);
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();
          
            ClpListViewModel list = await response.Content.ReadFromJsonAsync<ClpListViewModel>();
            return list;
        }

        /// <summary>
        /// The EC-number lookup sits under an extra fixed segment ahead of the number, separate
        /// from the CAS route ClpList/{CasNo}. Errors are not wrapped.
        /// </summary>
        public async Task<ClpListViewModel> ClpListByEcNo(string EcNo)
        {
            Uri uri = new Uri(hostUri, "ClpList/ClpByECnumber/" + EcNo);
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            ClpListViewModel list = await response.Content.ReadFromJsonAsync<ClpListViewModel>();
            return list;
        }

        #endregion

        #region KMRLIST

        /// <summary>
        /// Single-record lookup by CAS number on the KmrList route. Errors are rethrown as plain
        /// Exception.
        /// </summary>
        public async Task<KmrListViewModel> KmrListByCasNo(string CasNo)
        {
            try
            {
                Uri uri = new Uri(hostUri, "KmrList/" + CasNo);
                HttpResponseMessage response = await client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                KmrListViewModel list = await response.Content.ReadFromJsonAsync<KmrListViewModel>();
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region STRUKTURVERWANDTLIST

        /// <summary>
        /// Single-record lookup by CAS number on the StrukturverwandtList route. Errors are
        /// rethrown as plain Exception.
        /// </summary>
        public async Task<StrukturverwandtViewModel> StrukturverwandtListByCasNo(string CasNo)
        {
            try
            {
                Uri uri = new Uri(hostUri, "StrukturverwandtList/" + CasNo);
                HttpResponseMessage response = await client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                StrukturverwandtViewModel list = await response.Content.ReadFromJsonAsync<StrukturverwandtViewModel>();
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region TEDXCOLBORNLIST

        public async Task<TedxColbornViewModel> TedxColbornListByCasNo(string CasNo)
        {
            try
            {
                // The route segment is "TedxColborn", without the "List" suffix the other list
                // routes use.
                Uri uri = new Uri(hostUri, "TedxColborn/" + CasNo);
                HttpResponseMessage response = await client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                TedxColbornViewModel list = await response.Content.ReadFromJsonAsync<TedxColbornViewModel>();
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region TREIBHAUSPOTENTIALLIST

        /// <summary>
        /// Single-record lookup by CAS number on the TreibhauspotenzialList route. Errors are
        /// rethrown as plain Exception.
        /// </summary>
        public async Task<TreibhauspotenzialListViewModel> TreibhauspotenzialListByCasNo(string CasNo)
        {
            try
            {
                Uri uri = new Uri(hostUri, "TreibhauspotenzialList/" + CasNo);
                HttpResponseMessage response = await client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                TreibhauspotenzialListViewModel list = await response.Content.ReadFromJsonAsync<TreibhauspotenzialListViewModel>();
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region MIXTURE

        /// <summary>
        /// Resolves the current user's id to its string form and delegates to mixtureIndexById.
        /// Both methods therefore hit the same route.
        /// </summary>
        public async Task<List<MixtureViewModel>> mixtureIndex()
        {
            string userId = _accountService.UserId.ToString();
            List<MixtureViewModel> list = await mixtureIndexById(userId);
            return list;
        }

        /// <summary>
        /// Takes the user id as a string, so callers can query any user, not just the signed-in
        /// one.
        /// </summary>
        public async Task<List<MixtureViewModel>> mixtureIndexById(string userId)
        {
            Uri uri = new Uri(hostUri, "Mixture/User/" + userId);
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            List<MixtureViewModel> list = await response.Content.ReadFromJsonAsync<List<MixtureViewModel>>();
            return list;
        }

        /// <summary>
        /// Requests the unfiltered Mixture route, with no user segment.
        /// </summary>
        public async Task<List<MixtureViewModel>> mixtureIndexAllUsers()
        {
            Uri uri = new Uri(hostUri, "Mixture");
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            List<MixtureViewModel> list = await response.Content.ReadFromJsonAsync<List<MixtureViewModel>>();
            return list;
        }

        public async Task<MixtureViewModel> mixtureById(string id)
        {
            Uri uri = new Uri(hostUri, "mixture/" + id);
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            MixtureViewModel list = await response.Content.ReadFromJsonAsync<MixtureViewModel>();
            return list;
        }

        /// <summary>
        /// Sends the bare boolean as the JSON body, i.e. the text true or false. Only the status is
        /// checked.
        /// </summary>
        public async Task mixtureSetSelected(Guid id, bool isSelected)
        {
            Uri uri = new Uri(hostUri, "mixture/Selected/" + id.ToString());
            HttpResponseMessage response = await client.PutAsJsonAsync(uri, isSelected);
            response.EnsureSuccessStatusCode();
        }

        /// <summary>
        /// The Id must be set before the call because it forms the route. The whole object is sent
        /// as the body, and the same PUT serves mixtureUpdate.
        /// </summary>
        public async Task mixtureCreate(MixtureViewModel mixture)
        {
            Uri uri = new Uri(hostUri, "Mixture/" + mixture.Id.ToString());
            HttpResponseMessage response = await client.PutAsJsonAsync(uri, mixture);
            response.EnsureSuccessStatusCode();
        }

        /// <summary>
        /// Returns mixtureCreate's task directly without awaiting, so exceptions surface when the
        /// caller awaits it.
        /// </summary>
        public Task mixtureUpdate(MixtureViewModel mixture)
        {
            return mixtureCreate(mixture);
        }

        /// <summary>
        /// Only the Id of the passed object is used. The rest of the model is ignored.
        /// </summary>
        public async Task mixtureDelete(MixtureViewModel mixture)
        {
            Uri uri = new Uri(hostUri, "Mixture/" + mixture.Id.ToString());
            HttpResponseMessage response = await client.DeleteAsync(uri);
            response.EnsureSuccessStatusCode();
        }

        #endregion

        #region COMPONENT

        /// <summary>
        /// Same PUT-by-Id pattern as mixtures, using the component's own Id; componentUpdate shares
        /// it.
        /// </summary>
        public async Task componentAdd(MixtureSubstanceViewModel mixture)
        {
            Uri uri = new Uri(hostUri, "Component/" + mixture.Id.ToString());
            HttpResponseMessage response = await client.PutAsJsonAsync(uri, mixture);
            response.EnsureSuccessStatusCode();
        }

        public Task componentUpdate(MixtureSubstanceViewModel mixture)
        {
            return componentAdd(mixture);
        }

        /// <summary>
        /// Deletes by the component's Id alone.
        /// </summary>
        public async Task componentDelete(MixtureSubstanceViewModel mix)
        {
            Uri uri = new Uri(hostUri, "Component/" + mix.Id.ToString());
            HttpResponseMessage response = await client.DeleteAsync(uri);
            response.EnsureSuccessStatusCode();
        }

        #endregion

        #region SUBSTANCE

        /// <summary>
        /// Unfiltered substance list across all users.
        /// </summary>
        public async Task<List<SubstanceViewModel>> substanceIndexAllUsers()
        {
            Uri uri = new Uri(hostUri, "Substance");
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            List<SubstanceViewModel> list = await response.Content.ReadFromJsonAsync<List<SubstanceViewModel>>();
            return list;
        }

        /// <summary>
        /// Combines the current user id and the mixture id into two path segments, e.g.
        /// Substance/Mixture/{user}/{mixture}.
        /// </summary>
        public async Task<List<SubstanceViewModel>> substanceIndexByMixture(string mixtureId)
        {
            string userId = _accountService.UserId.ToString();
            Uri uri = new Uri(hostUri, "Substance/Mixture/" + userId + "/" + mixtureId);
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            List<SubstanceViewModel> list = await response.Content.ReadFromJsonAsync<List<SubstanceViewModel>>();
            return list;
        }

        /// <summary>
        /// Makes two requests in sequence: first the page, then the total count for the same user
        /// and supplier. For example, startIndex 20 and count 10 request
        /// Substance/Supplier/{user}/{supplier}/20/10, and the tuple pairs that page with the
        /// total.
        /// </summary>
        public async Task<(List<SubstanceViewModel>, int)> substanceIndexBySupplierPaging(string supplierId, int startIndex, int count)
        {
            string userId = _accountService.UserId.ToString();
            Uri uri = new Uri(hostUri, $"Substance/Supplier/{userId}/{supplierId}/{startIndex}/{count}");
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            var result = await response.Content.ReadFromJsonAsync<List<SubstanceViewModel>>();
            // Runs only after the page has been read. The two values come from separate requests,
            // and a failure in either throws.
            var totalcount = await substanceIndexBySupplierPagingCount(supplierId);

            return (result, totalcount);
        }

        /// <summary>
        /// The count route reads the user id again, so it matches the page request only while the
        /// same user stays signed in.
        /// </summary>
        public async Task<int> substanceIndexBySupplierPagingCount(string supplierId)
        {
            string userId = _accountService.UserId.ToString();
            Uri uri = new Uri(hostUri, "Substance/Paging/Supplier/Count/" + userId + "/" + supplierId);
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            int count = await response.Content.ReadFromJsonAsync<int>();
            return count;
        }

        /// <summary>
        /// Delegates with the current user's id, mirroring mixtureIndex.
        /// </summary>
        public async Task<List<SubstanceViewModel>> substanceIndex()
        {
            string userId = _accountService.UserId.ToString();
            List<SubstanceViewModel> list = await substanceIndexByUser(userId);
            return list;
        }

        public async Task<List<SubstanceViewModel>> substanceIndexByUser(string userId)
        {
            Uri uri = new Uri(hostUri, "Substance/User/" + userId);
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            List<SubstanceViewModel> list = await response.Content.ReadFromJsonAsync<List<SubstanceViewModel>>();
            return list;
        }

        /// <summary>
        /// A null searchString leaves out the search segment. For example, startIndex 0, count 25
        /// and "abc" requests .../0/25/abc, while null requests .../0/25. An empty string is not
        /// null, so it yields a path ending in '/'.
        /// </summary>
        public async Task<(List<SubstanceViewModel>, int)> substanceIndexByUserPaging(int startIndex, int count, string? searchString)
        {
            string userId = _accountService.UserId.ToString();
            Uri uri;
            if (searchString == null)
            {
                uri = new Uri(hostUri, $"Substance/Paging/User/{userId}/{startIndex}/{count}");
            }
            else
            {
                uri = new Uri(hostUri, $"Substance/Paging/User/{userId}/{startIndex}/{count}/{searchString}");
            }
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            var result = await response.Content.ReadFromJsonAsync<List<SubstanceViewModel>>();
            // Passes the same searchString so the total counts only matching substances, keeping
            // paging consistent with the filter.
            var totalcount = await substanceIndexByUserPagingCount(searchString);

            return (result, totalcount);
        }

        /// <summary>
        /// Uses the same null test as the paging call, so both requests pick the matching route
        /// shape.
        /// </summary>
        public async Task<int> substanceIndexByUserPagingCount(string? searchstring)
        {
            string userId = _accountService.UserId.ToString();
            Uri uri;
            if (searchstring == null)
            {
                uri = new Uri(hostUri, "Substance/Paging/User/Count/" + userId);
            }
            else
            {
                uri = new Uri(hostUri, "Substance/Paging/User/Count/" + userId + "/" + searchstring);
            }
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            int count = await response.Content.ReadFromJsonAsync<int>();
            return count;
        }

        /// <summary>
        /// Uses the Part route and returns the smaller SubstanceSmallViewModel items for the
        /// current user.
        /// </summary>
        public async Task<List<SubstanceSmallViewModel>> substanceIndexShort()
        {
            string userId = _accountService.UserId.ToString();
            Uri uri = new Uri(hostUri, "Substance/Part/User/" + userId);
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            List<SubstanceSmallViewModel> list = await response.Content.ReadFromJsonAsync<List<SubstanceSmallViewModel>>();
            return list;
        }

        /// <summary>
        /// PUT keyed by the substance Id. It serves both create and update, so a new substance
        /// needs its Id assigned before the call.
        /// </summary>
        public async Task substanceCreate(SubstanceViewModel substance)
        {
            Uri uri = new Uri(hostUri, "Substance/" + substance.Id.ToString());
            HttpResponseMessage response = await client.PutAsJsonAsync(uri, substance);
            response.EnsureSuccessStatusCode();
        }

        public Task substanceUpdate(SubstanceViewModel substance)
        {
            return substanceCreate(substance);
        }

        /// <summary>
        /// Returns one substance by id. A non-success status throws.
        /// </summary>
        public async Task<SubstanceViewModel> substanceRead(string id)
        {
            Uri uri = new Uri(hostUri, "Substance/" + id);
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            SubstanceViewModel list = await response.Content.ReadFromJsonAsync<SubstanceViewModel>();
            return list;
        }

        /// <summary>
        /// Returns exactly what substanceRead returns for the same id. No filtering happens here.
        /// </summary>
        public async Task<SubstanceViewModel> substancehumanhazard(string id)
        {
            var substance = await substanceRead(id);
            return substance;
        }

        /// <summary>
        /// Deletes by Id alone. The Guid interpolates in its default hyphenated form.
        /// </summary>
        public async Task substanceDelete(SubstanceViewModel substance)
        {
            Uri uri = new Uri(hostUri, $"Substance/{substance.Id}");
            HttpResponseMessage response = await client.DeleteAsync(uri);
            response.EnsureSuccessStatusCode();
        }

        #endregion

        #region SUPPLIER

        /// <summary>
        /// Delegates with the current user's id, as the mixture and substance index methods do.
        /// </summary>
        public async Task<List<SupplierViewModel>> supplierIndex()
        {
            string userId = _accountService.UserId.ToString();
            List<SupplierViewModel> list = await supplierIndexById(userId);
            return list;
        }

        public async Task<List<SupplierViewModel>> supplierIndexById(string userId)
        {
            Uri uri = new Uri(hostUri, "Supplier/User/" + userId);
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            List<SupplierViewModel> list = await response.Content.ReadFromJsonAsync<List<SupplierViewModel>>();
            return list;
        }

        /// <summary>
        /// Unfiltered supplier list across all users.
        /// </summary>
        public async Task<List<SupplierViewModel>> supplierIndexAllUsers()
        {
            Uri uri = new Uri(hostUri, "Supplier");
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            List<SupplierViewModel> list = await response.Content.ReadFromJsonAsync<List<SupplierViewModel>>();
            return list;
        }

        public async Task<SupplierViewModel> supplierRead(string id)
        {
            Uri uri = new Uri(hostUri, "Supplier/" + id);
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            SupplierViewModel list = await response.Content.ReadFromJsonAsync<SupplierViewModel>();
            return list;
        }

        /// <summary>
        /// PUT keyed by the supplier Id, shared with supplierUpdate.
        /// </summary>
        public async Task supplierCreate(SupplierViewModel supplier)
        {
            Uri uri = new Uri(hostUri, "Supplier/" + supplier.Id.ToString());
            HttpResponseMessage response = await client.PutAsJsonAsync(uri, supplier);
            response.EnsureSuccessStatusCode();
        }

        public Task supplierUpdate(SupplierViewModel supplier)
        {
            return supplierCreate(supplier);
        }

        public async Task supplierDelete(SupplierViewModel supplier)
        {
            Uri uri = new Uri(hostUri, $"Supplier/{supplier.Id}");
            HttpResponseMessage response = await client.DeleteAsync(uri);
            response.EnsureSuccessStatusCode();
        }

        #endregion

        #region USECASE

        /// <summary>
        /// Delegates with the current user's id.
        /// </summary>
        public async Task<List<UseCaseViewModel>> usecaseIndex()
        {
            string userId = _accountService.UserId.ToString();
            List<UseCaseViewModel> list = await usecaseIndexById(userId);
            return list;
        }

        public async Task<List<UseCaseViewModel>> usecaseIndexById(string userId)
        {
            Uri uri = new Uri(hostUri, "UseCase/User/" + userId);
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            List<UseCaseViewModel> list = await response.Content.ReadFromJsonAsync<List<UseCaseViewModel>>();
            return list;
        }

        /// <summary>
        /// Returns null on 404 before EnsureSuccessStatusCode runs. Any other non-success status
        /// still throws, so callers must handle both a null result and an exception.
        /// </summary>
        public async Task<UseCaseViewModel> usecaseById(string id)
        {
            Uri uri = new Uri(hostUri, "usecase/" + id);
            HttpResponseMessage response = await client.GetAsync(uri);
            if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return null;
            }
            response.EnsureSuccessStatusCode();

            UseCaseViewModel list = await response.Content.ReadFromJsonAsync<UseCaseViewModel>();
            return list;
        }

        /// <summary>
        /// PUT keyed by the use-case Id, shared with usecaseUpdate.
        /// </summary>
        public async Task usecaseCreate(UseCaseViewModel usecase)
        {
            Uri uri = new Uri(hostUri, "usecase/" + usecase.Id.ToString());
            HttpResponseMessage response = await client.PutAsJsonAsync(uri, usecase);
            response.EnsureSuccessStatusCode();
        }

        public Task usecaseUpdate(UseCaseViewModel usecase)
        {
            return usecaseCreate(usecase);
        }

        /// <summary>
        /// Deletes by Id alone.
        /// </summary>
        public async Task usecaseDelete(UseCaseViewModel usecase)
        {
            Uri uri = new Uri(hostUri, $"UseCase/{usecase.Id}");
            HttpResponseMessage response = await client.DeleteAsync(uri);
            response.EnsureSuccessStatusCode();
        }

        #endregion

        #region HPHRASE

        /// <summary>
        /// Swallows every exception and returns an empty list. An empty result can therefore mean
        /// either no phrases or a failed request.
        /// </summary>
        public async Task<List<HPhraseViewModel>> hPhraseIndex()
        {
            try
            {
                Uri uri = new Uri(hostUri, "HPhrase");
                HttpResponseMessage response = await client.GetAsync(uri);
                response.EnsureSuccessStatusCode();

                List<HPhraseViewModel> list = await response.Content.ReadFromJsonAsync<List<HPhraseViewModel>>();
                return list;
            }
            catch (Exception)
            {
                return new List<HPhraseViewModel>();
            }
        }

        /// <summary>
        /// Sends a default-constructed HPhraseViewModel as the body and checks only the status. No
        /// response body is read.
        /// </summary>
        public async Task UpdateHPhrasesFromJsonFile()
        {
            Uri uri = new Uri(hostUri, "HPhrase/ReadFromJson");
            HttpResponseMessage response = await client.PutAsJsonAsync(uri, new HPhraseViewModel());
            response.EnsureSuccessStatusCode();
        }

        #endregion

        #region INTERCHANGE

        /// <summary>
        /// Reports success as a bool instead of throwing on a non-success status. Network failures
        /// still throw from DeleteAsync.
        /// </summary>
        public async Task<bool> DeleteAll(Guid UserId)
        {
            Uri uri = new Uri(hostUri, "Interchange/" + UserId.ToString());
            HttpResponseMessage response = await client.DeleteAsync(uri);
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// PostAsJsonAsync serializes a string as a JSON string literal, so the body is the text
        /// quoted and escaped, not the raw document. The user id travels in the query string.
        /// </summary>
        public async Task<bool> ImportJsonData(string jsonData, Guid userId)
        {
            Uri uri = new Uri(hostUri, $"InterChange/Restore?UserId={userId}");
            HttpResponseMessage response = await client.PostAsJsonAsync(uri, jsonData);
            if (response.IsSuccessStatusCode)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The returned stream reads from the buffered response body. The caller owns it and must
        /// read and dispose it. A non-success status throws instead.
        /// </summary>
        public async Task<Stream> ExportData(Guid userId, string currentVersion)
        {
            Uri uri = new Uri(hostUri, $"InterChange/Backup?user={userId}&version={currentVersion}");
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            Stream stream = await response.Content.ReadAsStreamAsync();
            return stream;
        }

        /// <summary>
        /// Posts the imported rows as a JSON array and reports the status as a bool instead of
        /// throwing.
        /// </summary>
        public async Task<bool> ImportCsvData(List<IcSubstanceCSV> importedList, Guid userId)
        {
            Uri uri = new Uri(hostUri, $"InterChange/CSV?user={userId}");
            HttpResponseMessage response = await client.PostAsJsonAsync(uri, importedList);
            if (response.IsSuccessStatusCode)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null on a non-success status, so callers must check for it. A network failure
        /// still throws.
        /// </summary>
        public async Task<byte[]> GetInterchangeExcelFile()
        {
            Uri uri = new Uri(hostUri, "InterChange/download");
            HttpResponseMessage response = await client.GetAsync(uri);
            if (response.IsSuccessStatusCode)
            {
                byte[] list = await response.Content.ReadAsByteArrayAsync();
                return list;
            }
            return null;
        }

        #endregion

        #region USER

        /// <summary>
        /// Returns the user ids known to the API as Guids.
        /// </summary>
        public async Task<List<Guid>> userIndex()
        {
            Uri uri = new Uri(hostUri, "User");
            HttpResponseMessage response = await client.GetAsync(uri);
            response.EnsureSuccessStatusCode();

            List<Guid> list = await response.Content.ReadFromJsonAsync<List<Guid>>();
            return list;
        }

        #endregion
    }
}
