/*
 * Exposes form lookups through a single inner DostawcaDrukowDruki that the constructor builds in
 * forced read-only mode. Every method passes its arguments straight through and returns the inner
 * result unchanged, so this class adds no logic beyond that configuration.
 */
using System;
using System.Collections.Generic;
using DostawcaDrukowDruki;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Entities;
using DrukProject;
using DrukProject.Interfejsy;
using StatusOperacji;
using DostawcaDrukowProject.Calculations.Helpers;
namespace DostawcaDrukowDruki.Entities
{
    /// <summary>
    /// Provider formularzy dostępnych tylko do odczytu
    /// </summary>
    public class ReadOnlyFormsProvider
    {
        /// <summary>
        /// The one inner provider every method delegates to; it is created in the constructor and
        /// never reassigned.
        /// </summary>
        private readonly DostawcaDrukowDruki dostawcaDrukowDruki;

        public ReadOnlyFormsProvider(IGeneralFormsContainer generalFormsContainer,
                                     bool licenseIsCommercial,
                                     ApplicationInfo applicationInfo)
        {
            // The provider gets a null warstwaKontrolkiDruku and forceDisplayingAsReadOnly true,
            // so each form handed out comes from a provider set up for read-only display.
            dostawcaDrukowDruki = new DostawcaDrukowDruki(generalFormsContainer: generalFormsContainer,
                                                          warstwaKontrolkiDruku: null,
                                                          licenseIsCommercial: licenseIsCommercial,
                                                          forceDisplayingAsReadOnly: true,
                                                          applicationInfo: applicationInfo);
        }

        public IEnumerable<ICalculationOpenedForm> GetBaseForms(Guid formId,
                                                                out Status status)
        {
            return dostawcaDrukowDruki.GetBaseForms(formId: formId,
                                                    status: out status);
        }

        public OtwartyDruk GetBaseForm(Druk form,
                                       out Status status)
        {
            return dostawcaDrukowDruki.GetBaseForm(form: form,
                                                   status: out status);
        }

        /// <summary>
        /// Unlike the other two lookups, this one drops the status from the inner call, so callers
        /// only get the returned form.
        /// </summary>
        public OtwartyDruk DrukPobierz(Guid identyfikatorDruku)
        {
            Status status;
            return dostawcaDrukowDruki.DrukPobierz(identyfikatorDruku: identyfikatorDruku,
                                                   status: out status);
        }

        /// <summary>
        /// Forwards cleanup to the inner provider that every lookup here went through.
        /// </summary>
        public void Posprzataj()
        {
            dostawcaDrukowDruki.Posprzataj();
        }
    }
}
