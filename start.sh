#!/bin/sh
# Builds the program (Release), starts the mail feed stand-in on 127.0.0.1 with the sample
# mailbox, points the built GmailForWin7.exe.config's GmailAtomUrl at it and runs the program on
# the X display in DISPLAY. The stand-in stops when the program exits. A build copies App.config
# over the exe's config, so the saved settings and accounts are kept across it. Sound goes to the
# sound card's stand-in, stubs/asound.conf, which writes it to played.raw here.
set -e
cd "$(dirname "$0")"
export ALSA_CONFIG_PATH="$PWD/stubs/asound.conf"
PORT=${FEED_PORT:-8765}
OUT=src/bin/Release/net48
if [ -f $OUT/GmailForWin7.exe.config ]; then cp $OUT/GmailForWin7.exe.config $OUT/saved.config; fi
dotnet build -c Release GmailForWin7.sln
if [ -f $OUT/saved.config ]; then mv $OUT/saved.config $OUT/GmailForWin7.exe.config; fi
sed -i "s#key=\"GmailAtomUrl\" value=\"[^\"]*\"#key=\"GmailAtomUrl\" value=\"http://127.0.0.1:$PORT/mail/feed/atom\"#" $OUT/GmailForWin7.exe.config
mono stubs/FeedServer/bin/Release/net48/FeedServer.exe $PORT stubs/FeedServer/sample-mailbox.tsv &
FEED=$!
trap 'kill $FEED' EXIT
mono $OUT/GmailForWin7.exe "$@"
