/*
 * Saves, loads and deletes the work item queue as a binary file under the root folder. The file is
 * named by SetWorkItemSerializationFileName, which must be called first because every operation
 * rebuilds the path from that name. Failures while deleting, reading or writing are logged instead
 * of thrown.
 */
using NordeTor.BL.Interfaces;
using NordeTor.BL.Helpers;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace NordeTor.BL.Services;

public class WorkItemSerialization : IWorkItemSerialization
{
	private readonly IFileService _fileService;
	private readonly ILogger _logger;
	private string _path;
	private string _fileName;

	public WorkItemSerialization(IFileService fileService)
	{
		_fileService = fileService;
		_logger = AppSession.Current.GetSdkServiceInstance<ILogger>();
	}

	private string GetFilePath()
	{
		return _fileService.GetRootFolderPath() + "/" + _fileName;
	}

	public void DeleteQueue()
	{
		try
		{
			_path = GetFilePath();
			if (File.Exists(_path))
			{
				File.Delete(_path);
			}
		}
		catch (Exception exception)
		{
			_logger.Error(exception.ToString());
		}
	}

	public IEnumerable<Dictionary<string, object>>? DeserializeQueue()
	{
		_path = GetFilePath();
		if (!File.Exists(_path))
		{
			return null;
		}

		_logger.Information("Reading Queue from disk");
		try
		{
			return BinarySerialization.ReadFromBinaryFile<List<Dictionary<string, object>>>(_path);
		}
		catch (Exception exception)
		{
			// A failed read returns null, the same as a missing file.
			_logger.Error(exception.ToString());
		}

		return null;
	}

	public void SerializeQueue(IEnumerable<Dictionary<string, object>>? serializedObjectes)
	{
		_path = GetFilePath();

		// An empty list deletes the file rather than writing an empty queue, so a later load finds
		// no file and returns null.
		if (serializedObjectes != null && !serializedObjectes.Any())
		{
			if (File.Exists(_path))
			{
				_logger.Information("Deleted queue file from disk");
				File.Delete(_path);
			}

			return;
		}

		_logger.Information($"Writing {serializedObjectes!.Count()} to disk");

		try
		{
			 BinarySerialization.WriteToBinaryFile(_path, serializedObjectes!.ToList(), false);
		}
		catch (Exception exception)
		{
			_logger.Error(exception.ToString());
		}
	}

	public void SetWorkItemSerializationFileName(string fileName)
	{
		_fileName = fileName;
	}
}
