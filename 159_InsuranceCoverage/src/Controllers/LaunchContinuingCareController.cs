/*
 * Forwards a display request, carrying a window handle and gaurId, to the
 * ILaunchContinuingCareService it was given.
 */
using Brivino.Core;
using InsuranceCoverage.Interfaces;
using System;

namespace InsuranceCoverage.Controllers
{
    public class LaunchContinuingCareController
    {
        private readonly ILaunchContinuingCareService _service;
        /// <summary>
        /// Factory has no initializer, so it stays null until something assigns it.
        /// </summary>
        public static IFactory<LaunchContinuingCareController> Factory { get; set; }

        public LaunchContinuingCareController(ILaunchContinuingCareService service)
        {
            _service = service;
        }

        public void Display(IntPtr handle, int gaurId)
        {
            _service.Display(handle, gaurId);
        }
    }
}
