namespace ConnectionMgr
{
    partial class MainForm
    {
    }
}
