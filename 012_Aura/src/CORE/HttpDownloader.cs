/*
 * Streams an HTTP download into a file in reads of up to 8192 bytes, reporting progress along the
 * way. It ends by raising DownloadComplete with any error and whether the download was cancelled.
 * A watchdog closes the response stream when no read completes within the timeout, and
 * CancelDownload stops the loop at its next read.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Aura.CORE
{
	public class HttpDownloader
	{
		private CancellationTokenSource _cts = new CancellationTokenSource();
		public event EventHandler<ValueTuple<long, long>> ProgressChanged;
		public event EventHandler<AsyncCompletedEventArgs> DownloadComplete;
		public async Task DownloadFileAsync(string uri, string outputPath, int timeOut = 10000)
		{
			try
			{
				CancellationToken ct = this._cts.Token;
				using (HttpClient httpClient = new HttpClient())
				{
					// Result blocks the caller until the response headers arrive; the body is then
					// read as a stream instead of being buffered.
					using (HttpResponseMessage response = httpClient.GetAsync(new Uri(uri), HttpCompletionOption.ResponseHeadersRead).Result)
					{
						response.EnsureSuccessStatusCode();
						// Without a Content-Length the progress total is unknown, so the download
						// fails and is reported as not cancelled.
						if (response.Content.Headers.ContentLength == null)
						{
							throw new Exception();
						}
						using (Stream contentStream = await response.Content.ReadAsStreamAsync())
						{
							using (Stream fileStream = new FileStream(outputPath, FileMode.Create, FileAccess.Write, FileShare.None, 8192, true))
							{
								long totalRead = 0L;
								long totalReads = 0L;
								byte[] buffer = new byte[8192];
								bool isMoreToRead = true;
								contentStream.ReadTimeout = timeOut;
								Stopwatch timer = new Stopwatch();
								timer.Start();
								CancellationTokenSource ctsRead = new CancellationTokenSource();
								ctsRead.Token.Register(delegate
								{
									contentStream.Close();
								});
								// Watchdog: polls every 100 ms, and once the time since the last
								// completed read exceeds timeOut it cancels ctsRead. That closes
								// contentStream, so a pending read fails.
								Task.Run(async delegate
								{
									do
									{
										await Task.Delay(100);
									}
									while (timer.ElapsedMilliseconds <= timeOut);
									ctsRead.Cancel();
								});
								do
								{
									ct.ThrowIfCancellationRequested();
									int read = await contentStream.ReadAsync(buffer, 0, buffer.Length);
									timer.Restart();
									if (read == 0)
									{
										isMoreToRead = false;
									}
									else
									{
										await fileStream.WriteAsync(buffer, 0, read, CancellationToken.None);
										totalRead += (long)read;
										totalReads += 1L;
										// Progress goes out on every tenth read, with null as
										// sender and the pair (bytes so far, Content-Length). With
										// full 8192-byte reads, that is every 81,920 bytes.
										if (totalReads % 10L == 0L)
										{
											this.ProgressChanged?.Invoke(null, new ValueTuple<long, long>(totalRead, response.Content.Headers.ContentLength.Value));
										}
									}
								}
								while (isMoreToRead);
							}
						}
					}
				}
			}
			catch (OperationCanceledException e)
			{
				this.DownloadComplete(this, new AsyncCompletedEventArgs(e, true, null));
				return;
			}
			catch (Exception e2)
			{
				this.DownloadComplete(this, new AsyncCompletedEventArgs(e2, false, null));
				return;
			}
			// Only a download that finished without error reaches this point.
			this.DownloadComplete(this, new AsyncCompletedEventArgs(null, false, null));
		}
		/// <summary>
		/// The source is never replaced, so after a cancel every later download on this instance
		/// stops at its first check.
		/// </summary>
		public void CancelDownload()
		{
			this._cts.Cancel();
		}
	}
}
