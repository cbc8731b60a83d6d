/*
 * Gathers what the tax discount dialog needs from native input and then opens it. Build wraps the
 * window handle, copies the patient id and the family and treatment planner flags, and copies the
 * procedure id array into a list. Launch then passes all of these to the controller.
 */
using Rallato.AccountAPI.TaxDiscounts;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal class TaxDiscountWrapper
{
    private IntPtr m_parentHwnd;

    private int m_patientId;

    private List<int> m_selectedProcedures;

    private bool m_bIsFamilyView;

    private bool m_isTreatmentPlannerContext;

    /// <summary>
    /// The constructor on its own leaves m_selectedProcedures null; Build fills it.
    /// </summary>
    unsafe public TaxDiscountWrapper(HWND__* hWnd)
    {
        this.m_parentHwnd = new IntPtr(hWnd);
        this.m_patientId = 0;
        this.m_bIsFamilyView = false;
    }

    unsafe public static TaxDiscountWrapper Build(
        HWND__* hWnd,
        int patientId,
        int* selectedprocedures,
        int proceduresCount,
        bool bIsFamilyView,
        bool bIsTreatmentplannerContext)
    {

        var wrapper = new TaxDiscountWrapper(hWnd);
        wrapper.m_patientId = patientId;
        wrapper.m_isTreatmentPlannerContext = bIsTreatmentplannerContext;
        wrapper.m_bIsFamilyView = bIsFamilyView;

        wrapper.m_selectedProcedures = new List<int>();

        // proceduresCount must not exceed the array's length, because entries are read straight
        // from native memory.
        for (var i = 0; i < proceduresCount; i++)
        {
            var procId = selectedprocedures[i];
            // Zero ids are dropped, so the input {12, 0, 7} gives a list of 12 and 7.
            if (procId != 0)
            {
                wrapper.m_selectedProcedures.Add(procId);
            }
        }

        return wrapper;
    }

    public void Launch()
    {
        TaxDiscountController
        .LaunchTaxDiscountDialog(
        this.m_parentHwnd,
        this.m_patientId,
        this.m_selectedProcedures,
        this.m_isTreatmentPlannerContext,
        m_bIsFamilyView);
    }
}
