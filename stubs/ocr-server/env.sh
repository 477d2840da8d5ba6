# Sourced by start.sh and test.sh: starts the OCR stand-in when it isn't running, puts its CA into a
# private Mono trust store, and sets the proxy, trust store and PATH (stubs/bin) for what runs next.
stub=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
export OCR_STUB_PORT=${OCR_STUB_PORT:-8899}
export OCR_STUB_DIR=${OCR_STUB_DIR:-${TMPDIR:-/tmp}/ocr-stub}
if ! (exec 3<>/dev/tcp/127.0.0.1/$OCR_STUB_PORT) 2>/dev/null; then
  rm -f "$OCR_STUB_DIR/ca.crt"
  setsid python3 "$stub/server.py" >"${TMPDIR:-/tmp}/ocr-stub.log" 2>&1 < /dev/null &
  stub_pid=$!
  for _ in $(seq 100); do
    [ -f "$OCR_STUB_DIR/ca.crt" ] && (exec 3<>/dev/tcp/127.0.0.1/$OCR_STUB_PORT) 2>/dev/null && break
    sleep 0.2
  done
fi
export XDG_CONFIG_HOME=$OCR_STUB_DIR/config
rm -rf "$XDG_CONFIG_HOME"  # a store holding an earlier CA of the same name would not take a new one
cert-sync --quiet --user "$OCR_STUB_DIR/ca.crt" >/dev/null
export http_proxy=http://127.0.0.1:$OCR_STUB_PORT https_proxy=http://127.0.0.1:$OCR_STUB_PORT
export PATH=$stub/../bin:$PATH
