/*
 * Holds one offline idle report message for a window to read.
 */
using LanveTo;

public class WindowData
{
    public W2C_IDLE_OFFLINE ReportData;
}
