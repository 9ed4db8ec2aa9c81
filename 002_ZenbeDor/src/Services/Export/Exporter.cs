/*
 * Declares a contract taking a DataSet and target file name, returning bool.
 */
using System.Data;

namespace ZenbeDor.Services.Export
{
    public interface Exporter
    {
       bool export(DataSet data, string fileForWrite);
    }
}
