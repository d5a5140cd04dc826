/*
 * Updates an existing substance-to-H-phrase link through a PUT endpoint. It looks the row up by
 * the Id carried in the request body, overwrites the substance and H-phrase ids on the tracked
 * entity, and saves through the injected database context.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using ChemSelectAPI.Database;
using ChemSelectLib.DbModel;
using ChemSelectLib.ViewModel;

namespace ChemSelectAPI.Controllers
{
    [Route("api/v1/[controller]")]
    [ApiController]
    public class SubstanceHPhraseController : Controller
    {
        private readonly ChemSelectContext _context;
        private readonly ILogger<SubstanceHPhraseController> _logger;

        public SubstanceHPhraseController(ChemSelectContext context, ILogger<SubstanceHPhraseController> logger)
        {
            _context = context;
            _logger = logger;
        }

        // PUT api/<SubstanceHPhraseController>/5
        [HttpPut("{id}")]
        public async Task Put(string id, [FromBody] Substance_HPhraseViewModel content)
        {
            // A null body skips all work, and the action still completes with no error response.
            if (content != null)
            {
                DbSet<Substance_HPhrase>? dbSubstance_HPhrase = _context.Substance_HPhrases;
                if (dbSubstance_HPhrase is not null)
                {
                    // When no row has content.Id, nothing is written and the caller gets no signal
                    // of the miss.
                    Substance_HPhrase? substance_HPhrase = dbSubstance_HPhrase.FirstOrDefault(x => x.Id == content.Id);
                    if (substance_HPhrase is not null)
                    {
                        substance_HPhrase.SubstanceId = content.SubstanceId;
                        substance_HPhrase.HPhraseId = content.HPhraseId;
                        await _context.SaveChangesAsync();
                    }
                }
            }
        }
    }
}
