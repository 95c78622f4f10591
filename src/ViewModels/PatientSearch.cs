namespace torteRio.ViewModels
{
    /// <summary>
    /// Patient list kinds: reception (the default), finished, the whole register, admitted.
    /// </summary>
    public enum PatientSearch
    {
        접수,
        완료,
        전체,
        입원,
    }
}
